/*
 * Adds 0.1 to the mob's morale modifier while the ability is active and removes it on
 * deactivation. Start sets the hero's stats and one aura and buff.
 */
using UnityEngine;

public class Patroclus : Hero {
    private const float MORALE_INCREMENT = 0.1F;
    
    private void Start () {
        SetBasicStats(UnitTypes.HeroPatroclus); 

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraMoralSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffMoralSube);
    }
    
    protected override void ActivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( MORALE_INCREMENT );
    }

    protected override void DeactivateAbility() {
        Singleton<GameManager>.Instance.GetMob().SetMoraleModifier( -MORALE_INCREMENT );
    }
}
