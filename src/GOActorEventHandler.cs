/// <summary>
/// Callback type that passes one Actor to each subscriber and returns nothing.
/// </summary>
public delegate void ActorEventHandler(Actor actor);
