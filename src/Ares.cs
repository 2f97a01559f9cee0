/*
 * Ares is a boss with two attacks: an area hit that damages nearby non-stealthed units tagged
 * Mobster or Leader, and a special attack that inflates an invisible sphere collider around itself
 * and then shrinks it away. Start adds the special-attack state, creates the target list and hooks
 * the death handler. SpecialAttack only starts the SpecialColliderAttack coroutine. That coroutine
 * reports completion through mySpecialAttackFinished once the sphere is destroyed. Activate leaves
 * all decision-making to the AIBehaviour component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ares : Boss{	
	/// <summary>
	/// Multiplier on the sphere's starting scale magnitude, giving the size at which growth stops.
	/// </summary>
	public float spAttackthreatRadius = 4f;

	// Use this for initialization
	void Start () {
		SetBasicStats(UnitTypes.Ares);
		unitStates.specialAttacking = gameObject.AddComponent<SpecialAttacking>();
		// Created here so the later Clear calls in FindAreaAttackTargets and
		// SetTargetsForAreaAttack have a list to work on.
		areaAttackTargets = new List<IDestructible>();
		// TodayIDied removes this subscription first, so the handler runs once.
		OnDeath += TodayIDied;
	}
	
	public override void Activate(bool playEffect) {
		// playEffect is ignored; activation is passed straight to AIBehaviour.
		transform.GetComponent<AIBehaviour>().Activate();
	}
	
	public override void SpecialAttack(int index) {
		StartCoroutine(SpecialColliderAttack(index));
	}
	
	protected override void TodayIDied(Actor actorToDie){
		OnDeath -= TodayIDied;
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.ApolloMuere, gameObject, 0, false);
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Ares/sfx_boss_Ares_death", gameObject);
		// Stops the special attack before the base death handling runs.
		StopCoroutine("SpecialColliderAttack");
		base.TodayIDied(actorToDie);
	}
	
	private IEnumerator SpecialColliderAttack(int index) {
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Ares/sfx_boss_Ares_taunt", gameObject);
		//Create a gameobject to use as a sphere, attach to it the attack script
		GameObject attackSphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		// The sphere's own behaviour on contact comes from AresAttackSphere; this coroutine only
		// sizes and positions it.
		attackSphere.AddComponent<AresAttackSphere>();
		attackSphere.transform.position = transform.position;
		//Deactivate the attack sphere renderer
		attackSphere.renderer.enabled = false;
		//Active the effect
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.AresGolpeaEspecial, gameObject, 0, false);
		//ignore collision on owner mesh
		Physics.IgnoreCollision(attackSphere.collider,this.gameObject.collider);
		//Grow the sphere until it hits or reaches maximum size
		float startingScale = attackSphere.transform.localScale.magnitude;
		// Example: a primitive sphere has scale (1,1,1), magnitude about 1.73, so the target is
		// about 6.93; at ×1.1 per step that takes 15 steps (1.1^15 ≈ 4.18), roughly 0.375 s.
		float targetScale = spAttackthreatRadius * startingScale;
		do {
			attackSphere.transform.localScale = attackSphere.transform.localScale * 1.1f;
			// Re-centred every step so the sphere follows the boss if it moves.
			attackSphere.transform.position= transform.position;
			yield return new WaitForSeconds(0.025f);
		} while (attackSphere.transform.localScale.magnitude < targetScale);
		
		// Holds at full size for one second before shrinking.
		yield return new WaitForSeconds(1f);
		//Shrink the sphere and destroy it
		do {
			// Shrinks ×0.9 every 0.01 s; from about 4.18× the start it needs 14 steps (0.9^14 ≈
			// 0.23) to drop to or below the starting magnitude.
			attackSphere.transform.localScale = attackSphere.transform.localScale * 0.9f;
			attackSphere.transform.position= transform.position;
			yield return new WaitForSeconds(0.01f);
		} while (attackSphere.transform.localScale.magnitude > startingScale);
		attackSphere.transform.localScale.Set(startingScale,startingScale,startingScale);
		Destroy(attackSphere);
		
		// Tells the base class which special attack ended only after the sphere is gone.
		mySpecialAttackFinished(index);
	}
	
	public override void AttackTarget() {
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/miniboss_Phobos/sfx_miniboss_Phobos_attack", gameObject);
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.AresGolpeaArea, gameObject, 0, false);
		
		// Damage all area targets
		Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.enemigoGolpeaArea, gameObject);
		// Rebuilds areaAttackTargets for this hit using the current attack radius.
		FindAreaAttackTargets(GetAttackRadius());
		
		foreach(IDestructible target in areaAttackTargets) {
			// Damage is recalculated for each target rather than shared.
			float fDamage = CalcDamage();
			target.TakeDamage(this, fDamage, false);
		}
	}
	
	public override void FindAreaAttackTargets(float range){
		areaAttackTargets.Clear();
		
		// use an special sphere that exludes enemy fodder
		Collider[] proximityColliders = Physics.OverlapSphere(gameObject.transform.position, range);
		foreach(Collider collider in proximityColliders){
			// Only these two tags are collected, so other enemies and props inside the radius are
			// never hit.
			if(collider.gameObject.tag == "Mobster" ||
			   collider.gameObject.tag == "Leader")
			{
				Unit target = collider.gameObject.GetComponent<Unit>();
				if(	!target.IsStealthModeActive())
				{
					areaAttackTargets.Add(target);
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the target list wholesale with the supplied array instead of scanning the area.
	/// </summary>
	public override void SetTargetsForAreaAttack(IDestructible[] targets)
	{
		areaAttackTargets.Clear();
		areaAttackTargets.AddRange(targets);
	}
	
	/// <summary>
	/// Left empty so taking damage never switches Ares into a damage state.
	/// </summary>
	protected override void TakeDamageState () {
		//can't be interrupted
	}
}
