/*
 * Gives Slave and LargeAnimal units, and only those, a 0.4 rise in max HP and morale while the
 * ability is active. Each matching unit is adjusted directly, and units that join later are caught
 * through the mob's OnNewUnitAdded event. GetBuffTargets uses the same filter, so the buff effects
 * land on the units that receive the stats.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gaspode : Hero {
    private const float MAX_HP_INCREMENT = 0.4F;
    private const float MORALE_INCREMENT = 0.4F;
    
    void Start() {
        SetBasicStats(UnitTypes.HeroGaspode);
        SetAttackMode(false);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraMoralSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffMoralSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
    }

    /// <summary>
    /// Builds a fresh list from all current actors on each call; the array is empty when the mob
    /// holds no Slave or LargeAnimal units.
    /// </summary>
    protected override Actor[] GetBuffTargets()
    {
        List<Actor> actors = new List<Actor>();
        foreach (var actor in Singleton<GameManager>.Instance.GetMob().GetAllActors()) {
            if ( actor.unit.unitClass == UnitTypes.Slave || actor.unit.unitClass == UnitTypes.LargeAnimal ) {
                actors.Add( actor );
            }
        }
        return actors.ToArray();
    }

    protected override void ActivateAbility()
    {
        // The matching unsubscribe in DeactivateAbility stops the handler from firing after the
        // ability ends.
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;      

        Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActors();
        foreach (var actor in actors) {
            if ( actor.unit.unitClass == UnitTypes.Slave || actor.unit.unitClass == UnitTypes.LargeAnimal ) {
                actor.unit.AdjustMaxHP( MAX_HP_INCREMENT );
                actor.unit.AdjustMorale( MORALE_INCREMENT );
            }
        }
    }

    protected override void DeactivateAbility()
    {
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;

        Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActors();
        foreach (var actor in actors) {
            if ( actor.unit.unitClass == UnitTypes.Slave || actor.unit.unitClass == UnitTypes.LargeAnimal ) {
                actor.unit.AdjustMaxHP( -MAX_HP_INCREMENT );
                actor.unit.AdjustMorale( -MORALE_INCREMENT );
            }
        }
    }

    /// <summary>
    /// Uses the same filter as the loops, so a unit that joins while the ability is active is
    /// boosted once and reduced once at deactivation.
    /// </summary>
    void NewUnitContacted (Unit newUnit)
    {
        if ( newUnit.unitClass == UnitTypes.Slave || newUnit.unitClass == UnitTypes.LargeAnimal ) {
            newUnit.AdjustMaxHP( MAX_HP_INCREMENT );
            newUnit.AdjustMorale( MORALE_INCREMENT );
        }
    }
}
