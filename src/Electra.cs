/*
 * Adds 0.1 to the mob's speed modifier during the ability and takes it back on deactivation. Start
 * loads the hero's stats plus one aura and one buff effect.
 */
using UnityEngine;

public class Electra : Hero {
    private const float SPEED_INCREMENT = 0.1F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroElectra);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVelocidadSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVelocidadSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetSpeedModifier( SPEED_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetSpeedModifier( -SPEED_INCREMENT );
    }
}
