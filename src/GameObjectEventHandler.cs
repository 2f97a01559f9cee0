/// <summary>
/// Callback type that passes one Unity GameObject to each subscriber and returns nothing.
/// </summary>
public delegate void GameObjectEventHandler(UnityEngine.GameObject myGameObject);
