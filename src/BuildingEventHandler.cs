/// <summary>
/// Callback type that passes one Building to each subscriber and returns nothing.
/// </summary>
public delegate void BuildingEventHandler(Building building);
