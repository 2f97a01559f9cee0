using UnityEngine;
using System.Collections.Generic;

public static class HeroRarity
{
  public static Dictionary<HeroRarityType, float> dictionary = new Dictionary<HeroRarityType, float>()
    {
        {HeroRarityType.common, 0.714f},
        {HeroRarityType.uncommon, 0.214f},
        {HeroRarityType.rare, 0.063f},
        {HeroRarityType.unique, 0.009f},
    };

  /// <summary>
  /// Retorna el percentage exacte segons el tipus de raritat demanada
  /// </summary>
  public static float GetPercentageFromRarity(HeroRarityType type)
  {
    // none has no entry and throws KeyNotFoundException.
    return dictionary[type];
  }

  /// <summary>
  /// Retorna el tipus de raritat del percentage probat -> ex: Si el valor es 0.346 i l'objecte te uncommon (0.3) i rare(0.195), retorna rare
  /// </summary>
  public static HeroRarityType GetRarityFromPercentage(float percentage)
  {
    // Walks the weights as a running sum, e.g. 0.714, 0.928, 0.991, about 1.0, so 0.95 gives rare;
    // a roll at or past the total gives none.
    float acum = 0;
    foreach (KeyValuePair<HeroRarityType, float> pair in dictionary)
    {
      acum += pair.Value;
      if (percentage < acum)
      {
        return pair.Key;
      }
    }
    return HeroRarityType.none;
  }
}
