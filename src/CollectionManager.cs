using UnityEngine;

/// <summary>
/// Singleton holder for collection state; Start does nothing, so adding the component has no effect
/// of its own.
/// </summary>
public class CollectionManager : Singleton<CollectionManager> 
{
    // Use this for initialization
    void Start () 
    {
    }
}
