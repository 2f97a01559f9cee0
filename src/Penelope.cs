/*
 * Adds 0.2 to the mob's max health modifier during the ability and subtracts it on deactivation.
 * Start registers one aura and one buff effect.
 */
using UnityEngine;

public class Penelope : Hero {
    private const float MAX_HP_INCREMENT = 0.2F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroPenelope);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( MAX_HP_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( -MAX_HP_INCREMENT );
    }
}
