using UnityEngine;
using System.Collections.Generic;

public enum RarityType
{
  common, 
  uncommon,
  rare,
  unique,
  legendary,
  none
}

public static class Rarity
{
  public static Dictionary<RarityType, float> dictionary = new Dictionary<RarityType, float>()
    {
        {RarityType.common, 0.5f},
        {RarityType.uncommon, 0.3f},
        {RarityType.rare, 0.195f},
        {RarityType.unique, 0.005f},
    };

  /// <summary>
  /// Retorna el percentage exacte segons el tipus de raritat demanada
  /// </summary>
  public static float GetPercentageFromRarity(RarityType type)
  {
    // legendary and none have no entry and throw KeyNotFoundException.
    return dictionary[type];
  }

  /// <summary>
  /// Retorna el tipus de raritat del percentage probat -> ex: Si el valor es 0.346 i l'objecte te uncommon (0.3) i rare(0.195), retorna rare
  /// </summary>
  public static RarityType GetRarityFromPercentage(float percentage)
  {
    // Running sums are 0.5, 0.8, 0.995 and 1.0, so 0.346 gives common, 0.85 rare and 0.997 unique.
    // legendary is never returned; a roll at or past the total gives none.
    float acum = 0;
    foreach(KeyValuePair<RarityType,float> pair in dictionary)
    {
      acum += pair.Value;
      if(percentage < acum)
      {
        return pair.Key;
      }
    }
    return RarityType.none;
  }
}
