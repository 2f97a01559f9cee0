/*
 * Healer hero whose ability boosts every mob unit of the Healer class. On activation each healer's
 * healing factor, radius and amount are multiplied by 1.5, 1.25 and 2, and healers that join later
 * get the same boost through the new-unit event. Deactivation divides by the same numbers, so a
 * factor of 1 goes to 1.5 and back to 1.
 */
using UnityEngine;

public class Asclepius : HeroHealer
{

	private const float healingFactorAdjustment = 1.5f;
	private const float healingradiusAdjustment = 1.25f;
	private const float healingAmountAdjustment = 2f;

	protected override void Start ()
	{
		SetBasicStats(UnitTypes.HeroAsclepius, false);
		
		// These are this hero's own healing values; they are set before base.Start so the healing
		// coroutines it starts read them.
		healingFactor = 2f;
		healingradius = 1.5f;
		healingAmount = 20f;
	
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);

		base.Start();
	}


	protected override void ActivateAbility()
	{
		// Subscribing covers units that join while the ability is on; DeactivateAbility must
		// unsubscribe this same handler.
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;
		
		Actor[] healers = Singleton<GameManager>.Instance.GetMob().GetActorsOfType(UnitTypes.Healer);
		if (healers != null)
		{
			foreach(Actor healer in healers)
			{
				HeroHealer healerScript = healer.gameObject.GetComponent<HeroHealer>();
				healerScript.AdjustHealingFactor(healingFactorAdjustment);
				healerScript.AdjustHealingradius(healingradiusAdjustment);
				healerScript.AdjustHealingAmount(healingAmountAdjustment);
			}
		}
	}


	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;
		
		Actor[] healers = Singleton<GameManager>.Instance.GetMob().GetActorsOfType(UnitTypes.Healer);
		if (healers != null)
		{
			foreach(Actor healer in healers)
			{
				HeroHealer healerScript = healer.gameObject.GetComponent<HeroHealer>();
				// Dividing by the multipliers undoes the boost; the healer list is fetched again
				// here, so healers boosted on joining are restored too.
				healerScript.AdjustHealingFactor(1/healingFactorAdjustment);
				healerScript.AdjustHealingradius(1/healingradiusAdjustment);
				healerScript.AdjustHealingAmount(1/healingAmountAdjustment);
			}
		}
	} 
	
	
	private void NewUnitContacted(Unit newUnit)
	{
		if (newUnit.unitClass == UnitTypes.Healer)
		{
			HeroHealer healerScript = newUnit.gameObject.GetComponent<HeroHealer>();
				
			healerScript.AdjustHealingFactor(healingFactorAdjustment);
			healerScript.AdjustHealingradius(healingradiusAdjustment);
			healerScript.AdjustHealingAmount(healingAmountAdjustment);
		}   
	}
}
