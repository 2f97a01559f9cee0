/*
 * Adds 0.25 to the mob's speed modifier while the ability is active and subtracts it again on
 * deactivation. Start registers one aura and one buff effect.
 */
using UnityEngine;

public class Atalanta : Hero {
    private const float SPEED_INCREMENT = 0.25F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroAtalanta);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVelocidadSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetSpeedModifier( SPEED_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetSpeedModifier( -SPEED_INCREMENT );
    }
}
