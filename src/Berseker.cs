/*
 * Boosts attack by 0.75 and cuts defense by 0.25 on every unit of the mob, applying the change to
 * each unit rather than through a mob-wide modifier.
 */
using UnityEngine;

public class Berseker : Hero {
    private const float ATTACK_INCREMENT = 0.75F;
    private const float DEFENSE_DECREMENT = 0.25F;

    void Start() {
        SetBasicStats(UnitTypes.HeroLeonidas);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraAtaqueSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaBaja);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffAtaqueSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaBaja);
    }

    protected override void ActivateAbility()
    {               
        // Subscribed before the loop so that units joining while the ability is active get the
        // same adjustment; DeactivateAbility removes this handler.
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;

        Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActors();
        foreach (var actor in actors) {
            actor.unit.AdjustAttack( ATTACK_INCREMENT );
            actor.unit.AdjustDefense( -DEFENSE_DECREMENT );
        }
    }

    protected override void DeactivateAbility()
    {
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;

        Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActors();
        foreach (var actor in actors) {
            actor.unit.AdjustAttack( -ATTACK_INCREMENT );
            actor.unit.AdjustDefense( DEFENSE_DECREMENT );
        }
    }

    /// <summary>
    /// Handles units that join during the ability; without it, DeactivateAbility would revert
    /// newcomers that had never been boosted.
    /// </summary>
    void NewUnitContacted (Unit newUnit)
    {
        newUnit.AdjustAttack( ATTACK_INCREMENT );
        newUnit.AdjustDefense( -DEFENSE_DECREMENT );
    }
}
