/*
 * Hero whose ability duplicates animals: while it is active, each large or medium animal that
 * joins the mob is passed to AddUnitDuplicate with its actor.
 */
using UnityEngine;

public class Noah : Hero
{
		
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroNoah, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}
	
	
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;
	}
	
	
	protected override void DeactivateAbility()
	{
		// Deactivation only unsubscribes; duplicates already made stay in the mob.
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;
	} 
	
	
	private void NewUnitContacted(Unit newUnit)
	{
		if (newUnit.unitClass == UnitTypes.LargeAnimal || newUnit.unitClass == UnitTypes.MediumAnimal)
		{
			Singleton<GameManager>.Instance.GetMob().AddUnitDuplicate(newUnit.myActor);
		}
	}
}
