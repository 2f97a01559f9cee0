/*
 * Base for philosopher heroes: Awake also gives the unit the leader material, lets it add mobsters
 * and adds the four ordering state components; the ability methods stay empty unless a subclass
 * overrides them.
 */
using UnityEngine;

public class HeroPhilosopher : Hero 
{

	protected override void Awake ()
	{
		base.Awake();
		
		SetLeaderMaterial(true);
		canAddMobsters = true;
		
		unitStates.orderingAttack = gameObject.AddComponent<OrderingAttack>();
		unitStates.orderingAttackRunning = gameObject.AddComponent<OrderingAttackRunning>();
		unitStates.orderingSpread = gameObject.AddComponent<OrderingSpread>();
		unitStates.orderingSpreadRunning = gameObject.AddComponent<OrderingSpreadRunning>();
	}
	
	protected override void ActivateAbility(){}	

	
	protected override void DeactivateAbility(){}

}
