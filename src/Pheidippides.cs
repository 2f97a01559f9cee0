/*
 * Hero whose ability turns on the mob's Pheidippides mode with a dash time modifier of 1.5;
 * deactivation turns the mode off and sets the modifier back to 1.
 */
using UnityEngine;

public class Pheidippides : Hero
{
		
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroPheidippides, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}
	
	
	
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetPheidippidesMode(true);		
		Singleton<GameManager>.Instance.GetMob().SetDashTimeModifier(1.5f);
	}
	
	
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetPheidippidesMode(false);
		Singleton<GameManager>.Instance.GetMob().SetDashTimeModifier(1f);
	} 
}
