/// <summary>
/// Forward is +1 and Back is -1, so casting to int gives a signed step.
/// </summary>
public enum FollowDirection
{
    Forward = 1,
    Back = -1
}
