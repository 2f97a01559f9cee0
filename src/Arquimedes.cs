/*
 * Philosopher hero whose ability adds 0.25 to the mob's max health modifier on activation and
 * subtracts the same 0.25 on deactivation; the two values must stay equal so they cancel out.
 */
using UnityEngine;

public class Arquimedes : HeroPhilosopher 
{

	private const float HEALTH_INCREMENT = 0.25f;

	void Start () 
	{
		SetBasicStats(UnitTypes.HeroArquimedes, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVidaSube);
		buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
	}
	
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier(HEALTH_INCREMENT);
	}
	
	
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier(-0.25f);
	}

}
