/// <summary>
/// What a saved mob keeps of one unit: class, prefab variant, place in the mob and the identity and
/// health it carries over (Unit.GetSaveInfo / Unit.LoadSaveInfo).
/// </summary>
[System.Serializable]
public class UnitSaveInfo
{
	public UnitTypes unitClass;
	public int prefabIndex;
	public int mobOrder;
	public Gender gender;
	public float currentHealth;
	public string unitName = string.Empty;
	public string unitNickName = string.Empty;
	public string unitNameSuffix = string.Empty;
	public string uselessSkillName = string.Empty;
	public float uselessSkillValue;
	public int level = 1;
	public float experience;
}
