/// <summary>
/// Callback type with no parameters and no return value, so subscribers get no event data.
/// </summary>
public delegate void AnimationCompleteEventHandler();
