/*
 * Philosopher hero whose ability adds 0.5 to the mob's max health modifier on activation and
 * subtracts the same 0.5 on deactivation; the two values must stay equal so they cancel.
 */
using UnityEngine;

public class Aristotle : HeroPhilosopher 
{

	private const float HEALTH_INCREMENT = 0.5f;

	void Start () 
	{
		SetBasicStats(UnitTypes.HeroAristotle, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
		buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
	}

	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier(HEALTH_INCREMENT);
	}


	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier(-0.5f);
	}

}
