/*
 * Philosopher hero whose ability adds 0.1 to the mob's morale modifier on activation and subtracts
 * the same 0.1 on deactivation; the two values must stay equal so they cancel.
 */
using UnityEngine;

public class Epicurus : HeroPhilosopher 
{
		
	private const float MORALE_INCREMENT = 0.1f;
	
	void Start () 
	{
		SetBasicStats(UnitTypes.HeroEpicurus, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraMoralSube);
		buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffMoralSube);
	}
	
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMoraleModifier(MORALE_INCREMENT);
	}
	
	
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetMoraleModifier(-0.1f);
	}

}
