using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Save data for one troop: position, leader indices and its units.
/// </summary>
[SerializeAll]
public class MobSaveInfo
{

  public Vector3 myPosition;
  public int leaderPrefabIndex;
  public UnitTypes leaderClassIndex;
  public int randomModifiedStat;
  public List<UnitSaveInfo> unitList; // to accelerate spawn just copy the actual Actors instead of creating new ones


  public MobSaveInfo()
  {
    
  }

}
