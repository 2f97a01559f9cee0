/*
 * Adds 0.5 to the mob's attack modifier during the ability and subtracts it on deactivation. Start
 * sets the hero's stats and one aura and one buff effect.
 */
using UnityEngine;

public class Heracles : Hero {
    private const float STRENGTH_INCREMENT = 0.5F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroHeracles);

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
