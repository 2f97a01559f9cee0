/*
 * Gives the mob a defense modifier that scales with the number of potential leaders it holds,
 * recomputed whenever the mob count changes while the ability is active. The last value applied is
 * kept in currentDefenseAdjustment, so it can be passed back negated on update and on
 * deactivation.
 */
using UnityEngine;

public class Pericles : Hero {
    private const float MAX_DEFENSE_ADJ = 1F;
    private const float MIN_DEFENSE_ADJ = 0.1F;
    private const int MAX_PHILOSOPHER_COUNT = 50;
    private const int MIN_PHILOSOPHER_COUNT = 1;
    /// <summary>
    /// Equals 49, the divisor that maps counts from 1 to 50 onto 0 to 1.
    /// </summary>
    private const int RANGE = MAX_PHILOSOPHER_COUNT - MIN_PHILOSOPHER_COUNT;

    private float currentDefenseAdjustment = 1F;
    
    void Start() {
        SetBasicStats(UnitTypes.HeroPericles);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaSube);
    }
    
    // La defensa aumenta en forma proporcional a la cantidad de mobsters que son filosofos, de 0.1 para un filosofo hasta 1 para 50 filosofos
    protected override void ActivateAbility() 
    {
        Singleton<GameManager>.Instance.GetMob().OnMobCountChanged += UpdateStatsOnMobCount;

        // Zero leaders give -1/49, clamped to 0, so the adjustment never falls below 0.1; 25
        // leaders give 24/49, about 0.49, for an adjustment near 0.54.
        float percentageOfPhilosophers = Mathf.Clamp( (Singleton<GameManager>.Instance.GetMob().GetPotentialLeaders().Length - 1f) / RANGE, 0f, 1f);
        currentDefenseAdjustment = MIN_DEFENSE_ADJ + (percentageOfPhilosophers * (MAX_DEFENSE_ADJ - MIN_DEFENSE_ADJ));
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( currentDefenseAdjustment );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().OnMobCountChanged -= UpdateStatsOnMobCount;
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( -currentDefenseAdjustment );
    }

    void UpdateStatsOnMobCount (int mobCount)
    {
        // The previous adjustment is passed back negated before the new one is applied, the same
        // pairing DeactivateAbility uses.
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( -currentDefenseAdjustment );

        float percentageOfPhilosophers = Mathf.Clamp( (Singleton<GameManager>.Instance.GetMob().GetPotentialLeaders().Length - 1f) / RANGE, 0f, 1f);
        currentDefenseAdjustment = MIN_DEFENSE_ADJ + (percentageOfPhilosophers * (MAX_DEFENSE_ADJ - MIN_DEFENSE_ADJ));
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( currentDefenseAdjustment );
    }
}
