/*
 * Runs a small enemy that strikes its current target once per AttackTarget call, with a possible
 * critical hit. Each strike plays a hit effect and an attack sound, and the unit has its own death
 * sound. Start calls Initialize(1) on its attacking and dying states.
 */
using UnityEngine;

public class Griffon : Enemy
{
	void Start()
	{
		// Initialize the states QUICKLY.
		unitStates.attacking.Initialize(1);
		unitStates.dying.Initialize(1);
	}
	
	public override void AttackTarget ()
	{
		// Skips the strike entirely when there is no target or the target is already destroyed.
		if(myTarget != null && !myTarget.isDestroyed())
		{
			bool critical = false;
			float damageToTransfer = 0;
			// The critical flag from CalcDamage is passed to PlayHitEffect so the shown effect
			// matches the roll.
			float damage = CalcDamage(out critical);
			myTarget.TakeDamage(this, damage, out damageToTransfer, false);
			PlayHitEffect(myTarget.GetGameObject(), damage, critical);
			Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_attack", gameObject);
		}
	}
	
	protected override void PlayDeathSound ()
	{
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_death",gameObject);
	}
}
