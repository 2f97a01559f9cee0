/*
 * Raises the mob's defense and morale modifiers by 0.1 each while the ability is active and lowers
 * both by the same amount on deactivation. Start registers two auras and two buffs.
 */
using UnityEngine;

public class Oedipus : Hero {
    private const float DEFENSE_MODIFIER = 0.1F;
    private const float MORALE_MODIFIER = 0.1F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroOedipus);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraMoralSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffMoralSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( DEFENSE_MODIFIER );
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( MORALE_MODIFIER );
    }

    /// <summary>
    /// Kept as exact negations of ActivateAbility's calls, so the two methods pass opposite values
    /// for the same two stats.
    /// </summary>
    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( -DEFENSE_MODIFIER );
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( -MORALE_MODIFIER );
    }
}
