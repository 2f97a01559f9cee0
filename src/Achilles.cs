/*
 * Hero that raises the mob's attack while its ability is active: activation adds 0.25 through
 * SetAttackModifier and deactivation adds -0.25, so the two calls cancel each other out.
 */
using UnityEngine;

public class Achilles : Hero
{
	private const float STRENGTH_INCREMENT = 0.25f;
	
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroAchilles, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraAtaqueSube);
		buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffAtaqueSube);
	}

	
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetAttackModifier(STRENGTH_INCREMENT);
	}
	
	
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().SetAttackModifier(-0.25f);
	}
}
