/*
 * Hero whose ability sets the mob's daedalusAttackBonus flag while active and clears it on
 * deactivation.
 */
using UnityEngine;

public class Daedalus : Hero
{
		
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroDaedalus, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}

	
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().daedalusAttackBonus = true;
	}
	
	
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().daedalusAttackBonus = false;
	} 
}
