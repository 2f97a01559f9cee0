/*
 * Raises the mob's max health and morale modifiers by 0.3 each while the ability is active and
 * removes both on deactivation. Start adds two auras and two buffs.
 */
using UnityEngine;

public class Jason : Hero {
    private const float MORALE_INCREMENT = 0.3F;
    private const float HEALTH_INCREMENT = 0.3F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroJason);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraMoralSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffMoralSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( HEALTH_INCREMENT );
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( MORALE_INCREMENT );
    }

    /// <summary>
    /// Each constant is passed negated, matching ActivateAbility call for call, so the two methods
    /// must keep the same stats in step.
    /// </summary>
    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( -HEALTH_INCREMENT );
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( -MORALE_INCREMENT );
    }
}
