/*
 * Raises the mob's defense modifier by 0.3 while the ability is active and lowers it by 0.3 on
 * deactivation. Start registers one aura and one buff effect.
 */
using UnityEngine;

public class Hector : Hero {
    private const float DEFENSE_INCREMENT = 0.3F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroHector);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( DEFENSE_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( -DEFENSE_INCREMENT );
    }
}
