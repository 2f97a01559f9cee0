/// <summary>
/// Plain data holder for a unit's class, combat numbers and texts; both radii default to 0.5,
/// mobOrder to 1 and every string to empty rather than null.
/// </summary>
public class UnitStats
{
  public UnitTypes unitClass;
  public float attack;
  public float defense;
  public float morale;
  public float speed;
  public int maxHealth;

  public float threatRadius = 0.5f;
  public float attackRadius = 0.5f;

  public string fullDescription = string.Empty;
  public string abiltyDescription = string.Empty;
  public string fluff = string.Empty;
  public string name = string.Empty;
  public string prefabName = string.Empty;
  public int mobOrder = 1; 

  public UnitStats()
  {
  }
}
