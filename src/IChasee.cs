/// <summary>
/// Implementers expose a world position and their underlying Unity GameObject.
/// </summary>
public interface IChasee
{
    UnityEngine.Vector3 GetPosition();
    UnityEngine.GameObject GetGameObject();
    
}
