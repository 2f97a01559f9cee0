/*
 * Raises the mob's attack modifier by 0.3 and lowers its defense modifier by 0.1 while the ability
 * is active. Start registers two auras and two buffs.
 */
using UnityEngine;

public class Helen : Hero {
    private const float STRENGTH_INCREMENT = 0.3F;
    /// <summary>
    /// Stored as a negative value, so ActivateAbility passes -0.1 and DeactivateAbility passes
    /// +0.1; a positive value here would invert both.
    /// </summary>
    private const float DEFENSE_DECREMENT = -0.1F;

    private void Start () {
        SetBasicStats(UnitTypes.HeroHelen);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraAtaqueSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaBaja);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffAtaqueSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaBaja);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetAttackModifier( STRENGTH_INCREMENT );
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( DEFENSE_DECREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetAttackModifier( -STRENGTH_INCREMENT );
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( -DEFENSE_DECREMENT );
    }
}
