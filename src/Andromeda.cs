/*
 * Makes the mob's max health and morale modifiers rise by 0.2 each while the hero's ability is
 * active. Start registers two aura and two buff effects.
 */
using UnityEngine;

public class Andromeda : Hero {
    private const float HP_INCREMENT = 0.2F;
    private const float MORALE_INCREMENT = 0.2F;

    private void Start () {
        SetBasicStats(UnitTypes.HeroAndromeda);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraMoralSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffMoralSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( HP_INCREMENT );
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( MORALE_INCREMENT );
    }

    /// <summary>
    /// Passes the same constants negated, so each activate followed by a deactivate hands the mob
    /// opposite values for both stats.
    /// </summary>
    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( -HP_INCREMENT );
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( -MORALE_INCREMENT );
    }
}
