/*
 * Raises the mob's attack modifier by 0.1 during the ability and lowers it by the same amount on
 * deactivation. Start sets the hero's stats and one aura and buff effect.
 */
using UnityEngine;

public class CastorAndPollux : Hero {
    private const float STRENGTH_INCREMENT = 0.1F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroCastorYPollux);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraAtaqueSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffAtaqueSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetAttackModifier( STRENGTH_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetAttackModifier( -STRENGTH_INCREMENT );
    }
}
