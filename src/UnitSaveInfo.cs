/// <summary>
/// What a saved mob keeps of one unit: class, prefab variant and place in the mob
/// (Unit.GetSaveInfo / Unit.LoadSaveInfo).
/// </summary>
[System.Serializable]
public class UnitSaveInfo
{
	public UnitTypes unitClass;
	public int prefabIndex;
	public int mobOrder;
}
