/*
 * Deimos is an enemy whose DeimosBehaviour coroutine starts in Start and runs until it dies,
 * ticking every 0.3–0.5 s. Each tick it steers toward its current target, and when within
 * attackRange it has a 25% chance to push the special-attack state. It refreshes the target
 * through FindTarget every FIND_NEW_TARGET_TIME of accumulated tick time. The special attack makes
 * every Mobster within threatRadius check its morale. UpdateHealthBar scales the bar's X by the
 * health fraction.
 */
using System;
using UnityEngine;
using System.Collections;

public class Deimos : Enemy {
	/// <summary>
	/// Measured against elapsedTime, which sums the loop's random waits.
	/// </summary>
	private const float FIND_NEW_TARGET_TIME = 0.5f;
	/// <summary>
	/// Per-tick chance, while in range, of starting the special attack.
	/// </summary>
	private const float SPECIAL_ATTACK_CHANCE = 0.25f;
	private float attackRange = 1f;
	private float maxVelocity = 4.0f;
	private float chaseSpeed = 5000f;
	
	private IDestructible target;
	private float elapsedTime;
	private float nextFindTargetTime;

	// Use this for initialization
	void Start () {
		SetBasicStats(UnitTypes.Deimos);
		unitStates.specialAttacking = gameObject.AddComponent<SpecialAttacking>();
		
		// Width of the health bar's X scale at full health, used in UpdateHealthBar.
		MAX_HEALTH_SCALE = 67;
		// Deimos starts acting immediately in Start rather than waiting for an activation call.
		StartCoroutine("DeimosBehaviour");
	}
	
	protected override void TodayIDied(Actor actorToDie){
		// Unsubscribes first so the handler runs once.
		OnDeath -= TodayIDied;
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/miniboss_Deimos/sfx_miniboss_Deimos_death", gameObject);
		base.TodayIDied(actorToDie);
	}
	
	private IEnumerator DeimosBehaviour() {
		while(GetCurrentState() != unitStates.dying){
			MoveTowardsTarget();
			
			// Only rolls when not already attacking and the target is within 1 unit.
			if(GetCurrentState() != unitStates.attacking &&
				GetCurrentState() != unitStates.specialAttacking &&
				target != null	&&
				(Vector3.Distance(target.GetGameObject().transform.position, transform.position) < attackRange)) {
				float attackChance = UnityEngine.Random.Range(0.0f, 1.0f);
				if(attackChance < SPECIAL_ATTACK_CHANCE) {
					PushState(unitStates.specialAttacking);
					// The handler only unsubscribes itself, keeping one subscription per pushed
					// special attack.
					OnSpecialAttackFinished += SpecialAttackFinished;
				}
			}
			
			// Both values start at 0, so the first tick has no target; after the first wait
			// (0.3–0.5 s) a target is found, then again about every 0.5 s.
			if (elapsedTime > nextFindTargetTime) {
				nextFindTargetTime = elapsedTime + FIND_NEW_TARGET_TIME;
				target = FindTarget();
			}
			
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	private void MoveTowardsTarget() {
		// Chases only a target that still exists and is not destroyed; otherwise it slows down.
		if(target != null && !target.isDestroyed()) {
			if(GetCurrentState() == unitStates.idle) {
				SetState(unitStates.running);
				Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/miniboss_Deimos/sfx_miniboss_Deimos_move", gameObject);
			}
			
			// fix movement - put Y to zero	
			Vector3 direction = target.GetGameObject().transform.position - gameObject.transform.position;
			
			rigidbody.AddForce(direction.normalized * chaseSpeed);
			
			// limit max speed
			if (rigidbody.velocity.magnitude > maxVelocity) {
				rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
			}
			// Removes vertical velocity after the cap so Deimos stays on the ground plane.
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
		} else {
			// Damps speed by 10% per tick, snapping to zero and idle once below 0.1.
			rigidbody.velocity *= 0.9f;
			
			if(rigidbody.velocity.magnitude < 0.1) {
				if(GetCurrentState() == unitStates.running) {
					SetState(unitStates.idle);
				}
				rigidbody.velocity = new Vector3(0, 0, 0);
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
	}
	
	/// <summary>
	/// index is ignored; the attack is the same each time.
	/// </summary>
	public override void SpecialAttack(int index){
		// Check the morale of all mobsters in the area
		
		Collider[] proximityColliders = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
		foreach(Collider collider in proximityColliders){
			if(collider.gameObject.tag == "Mobster"){
				Unit target = collider.gameObject.GetComponent<Unit>();
				
				target.CheckMorale();
			}
		}
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.deimosAtacaEspecial, gameObject, 0, false);
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/miniboss_Deimos/sfx_miniboss_Deimos_attack", gameObject);
	}
	
	private void SpecialAttackFinished(int index) {
		OnSpecialAttackFinished -= SpecialAttackFinished;
	}
	
	protected override void UpdateHealthBar() {
		if (healthBar != null) {
			SetHealthBarActive(true);
			Vector3 scale = healthBar.scale;
			// Example: 50 of 100 health gives 0.5 × 67 = 33.5; only X changes, and the bar is
			// shown on every update.
			scale.x = (currentHealth / GetMaxHealth()) * (float)MAX_HEALTH_SCALE;
			healthBar.scale = scale;
		}
	}
}
