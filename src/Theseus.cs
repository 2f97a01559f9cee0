/*
 * Adds 0.2 to the mob's attack modifier during the ability and takes it back on deactivation.
 * Start sets the hero's stats and one aura and one buff effect.
 */
using UnityEngine;

public class Theseus : Hero {
    private const float STRENGTH_INCREMENT = 0.2F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroTheseus);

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
