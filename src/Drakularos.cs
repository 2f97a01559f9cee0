/*
 * Hero that makes kills heal the mob. While the ability is active, the kill event of each mob
 * unit, including units that join later, runs Vampirize, which heals each living mob unit by a
 * fifth of the victim's maximum health.
 */
using UnityEngine;

public class Drakularos : Hero
{
	private const float HEALING_FACTOR = 0.2f;
		
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroDrakularos, false);
	}

	
	protected override void ActivateAbility()
	{
		Actor[] allMobsters = Singleton<GameManager>.Instance.GetMob().GetAllActors();
		foreach (Actor mobster in allMobsters)
		{
			mobster.unit.OnKill += Vampirize;
		}
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;
	}

	
	protected override void DeactivateAbility()
	{
		Actor[] allMobsters = Singleton<GameManager>.Instance.GetMob().GetAllActors();
		foreach (Actor mobster in allMobsters)
		{
			mobster.unit.OnKill -= Vampirize;
		}
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;
	} 
	
	private void NewUnitContacted(Unit newUnit)
	{
		newUnit.OnKill += Vampirize;
	}
	
	private void Vampirize(Unit killer, Unit victim)
	{
		// Example: a victim with 50 max health heals each surviving unit by 10; null and destroyed
		// actors are skipped.
		Actor[] allMobsters = Singleton<GameManager>.Instance.GetMob().GetAllActors();	
		foreach (Actor mobster in allMobsters)
		{
			if (mobster != null && !mobster.unit.isDestroyed())
			{
				mobster.unit.HealDamage(victim.GetMaxHealth() * HEALING_FACTOR, true);
			}
		}
	}
}
