/*
 * Raises attack and defense by 0.5 on each Slave unit while the ability is active. The change goes
 * through each unit's Slave component, and Slave units that join later are reached through
 * OnNewUnitAdded. GetBuffTargets returns the same Slave actors, so buff effects match the units
 * receiving the bonus.
 */
using UnityEngine;

public class Spartacus : Hero {
    private const float ATTACK_MODIFIER = 0.5F;
    private const float DEFENSE_MODIFIER = 0.5F;

    
    private void Start () {
        SetBasicStats(UnitTypes.HeroSpartacus);

        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraAtaqueSube);
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffAtaqueSube);
        buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaSube);
    }
    
    protected override Actor[] GetBuffTargets() {
        return Singleton<GameManager>.Instance.GetMob().GetActorsOfType(UnitTypes.Slave);
    }

    protected override void ActivateAbility() 
    {
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;      

        // The null check below lets activation proceed with only the event subscription when this
        // call returns null.
        Actor[] slaveActors = Singleton<GameManager>.Instance.GetMob().GetActorsOfType(UnitTypes.Slave);

        if (slaveActors != null) {
            foreach (var slave in slaveActors) {
                // The adjustments go through the Slave component on the actor's game object rather
                // than through actor.unit.
                Slave slaveUnit = slave.gameObject.GetComponent<Slave>();
                slaveUnit.AdjustAttack( ATTACK_MODIFIER );
                slaveUnit.AdjustDefense( DEFENSE_MODIFIER );
            }
        }
    }

    protected override void DeactivateAbility()
    {
        Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;

        Actor[] slaveActors = Singleton<GameManager>.Instance.GetMob().GetActorsOfType(UnitTypes.Slave);

        if (slaveActors != null) {
            foreach (var slave in slaveActors) {
                Slave slaveUnit = slave.gameObject.GetComponent<Slave>();
                slaveUnit.AdjustAttack( -ATTACK_MODIFIER );
                slaveUnit.AdjustDefense( -DEFENSE_MODIFIER );
            }
        }
    }

    /// <summary>
    /// Checks unitClass first, so only Slave units are looked up and adjusted, matching the set
    /// that DeactivateAbility reverses.
    /// </summary>
    void NewUnitContacted (Unit newUnit)
    {
        if (newUnit.unitClass == UnitTypes.Slave) {
            Slave newSlaveUnit = newUnit.gameObject.GetComponent<Slave>();
            newSlaveUnit.AdjustAttack( ATTACK_MODIFIER );
            newSlaveUnit.AdjustDefense( DEFENSE_MODIFIER );
        }
    }
}
