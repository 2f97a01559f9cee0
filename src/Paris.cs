/*
 * Raises the mob's threat radius modifier by 0.2 during the ability and lowers it on deactivation.
 * Start registers one aura effect and no buff.
 */
using UnityEngine;

public class Paris : Hero {
    private const float THREAT_RADIUS_INCREMENT = 0.2F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroParis);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetThreatRadiusModifier( THREAT_RADIUS_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetThreatRadiusModifier( -THREAT_RADIUS_INCREMENT );
    }
}
