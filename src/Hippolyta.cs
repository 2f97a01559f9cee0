/*
 * Raises attack and defense by 0.5 on each female unit in the mob while the ability is active.
 * Units are adjusted one by one, and OnNewUnitAdded is hooked for female units that join later.
 * GetBuffTargets applies the same gender test, so buff effects appear only on affected units.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hippolyta : Hero {
    private const float STRENGTH_INCREMENT = 0.5F;
    private const float DEFENSE_INCREMENT = 0.5F;
    
    void Start() {
        SetBasicStats(UnitTypes.HeroHippolyta);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraAtaqueSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffAtaqueSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaSube);
    }

    /// <summary>
    /// Returns a new array of female actors on each call, or an empty one when there are none.
    /// </summary>
    protected override Actor[] GetBuffTargets()
    {
        List<Actor> actors = new List<Actor>();
        foreach (var actor in Singleton<GameManager>.Instance.GetMob().GetAllActors()) {
            if ( actor.unit.gender == Gender.Female ) {
                actors.Add( actor );
            }
        }
        return actors.ToArray();
    }

    protected override void ActivateAbility()
    {
        // Hooked before the loop and unhooked first in DeactivateAbility, so the handler runs only
        // while the bonus is in force.
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;        

        Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActors();
        foreach (var actor in actors) {
            if ( actor.unit.gender == Gender.Female ) {
                actor.unit.AdjustAttack( STRENGTH_INCREMENT );
                actor.unit.AdjustDefense( DEFENSE_INCREMENT );
            }
        }
    }

    protected override void DeactivateAbility()
    {
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;

        Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActors();
        foreach (var actor in actors) {
            if ( actor.unit.gender == Gender.Female ) {
                actor.unit.AdjustAttack( -STRENGTH_INCREMENT );
                actor.unit.AdjustDefense( -DEFENSE_INCREMENT );
            }
        }
    }

    /// <summary>
    /// Mirrors the gender test of the loops, so a female unit joining while the ability is active
    /// gets the bonus once and loses it once at deactivation.
    /// </summary>
    void NewUnitContacted (Unit newUnit)
    {
        if (newUnit.gender == Gender.Female) {
            newUnit.AdjustAttack( STRENGTH_INCREMENT );
            newUnit.AdjustDefense( DEFENSE_INCREMENT );
        }
    }
}
