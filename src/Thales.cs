/*
 * Philosopher hero with no aura or buff effects whose ability adds 0.1 to the mob's max health
 * modifier and removes it on deactivation.
 */
using UnityEngine;

public class Thales : HeroPhilosopher 
{

	private const float HEALTH_INCREMENT = 0.1f;

	void Start () 
	{
		SetBasicStats(UnitTypes.HeroThales, false);
	}

	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier(HEALTH_INCREMENT);
	}
	
	
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier(-0.1f);
	}

}
