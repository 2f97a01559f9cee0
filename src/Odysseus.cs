/*
 * Hero whose attacks stun: each AttackTarget call first stuns a non-null target for 4 seconds with
 * the stun effect, then runs the normal attack.
 */
using UnityEngine;

public class Odysseus : Hero
{
	private const float TIEMPO_DE_STUN = 4f;
		
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroOdysseus, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}
	
	public override void AttackTarget()
	{
		if (myTarget != null )
		{
			myTarget.SetStunState(TIEMPO_DE_STUN, Singleton<GameManager>.Instance.prefabs.fxs.enemigoStuneado);
		}
		base.AttackTarget();
	}
	
	
	protected override void ActivateAbility(){}

	
	protected override void DeactivateAbility(){} 
}
