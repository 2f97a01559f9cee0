/*
 * Adds 0.1 to the mob's max health modifier while the ability is active and removes it on
 * deactivation. Start registers one aura and one buff.
 */
using UnityEngine;

public class Cadmus : Hero {
    private const float HP_INCREMENT = 0.1F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroCadmus);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( HP_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( -HP_INCREMENT );
    }
}
