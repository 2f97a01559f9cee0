/*
 * Drives a melee enemy from a coroutine started in Start, ticking at random 0.3–0.5 s intervals
 * and summing those waits in elapsedTime. During the action phase it walks toward its target and
 * attacks when more than four enemies are within its attack radius or the target is within 0.25.
 * Attacks have a 3 s cooldown. Retargeting and the enemy count update about every half second,
 * even while inactive, and the result requests or gives up focus.
 */
using System;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class AreaAttackerBehaviour : AIBehaviour {

	private const float FIND_NEW_TARGET_TIME = 0.5f;
	private const float ATTACK_COOLDOWN_TIME = 3.0f;
	private const int NEARBY_ENEMIES_THRESHOLD = 4;
	private const float DISTANCE_TO_LEADER_THRESHOLD = 0.25f; 

	private Actor myActor;
	private IDestructible target;
	private float elapsedTime;
	private float lastTargetTime;
	private float lastAttackTime;
	private int nearbyEnemies = 0;

	private Actor MyActor
	{
		get
		{
			if (myActor == null)
			{
				myActor = GetComponent<Actor>();
			}
			return myActor;
		}

		set
		{
			myActor = value;
		}
	}

	// Use this for initialization
	void Start () {
		isActive = true;
		MyActor = GetComponent<Actor>();
		StartCoroutine("AreaAttackerAI");
	}
	
	private IEnumerator AreaAttackerAI() {
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying) {
			if (isActive && Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase) {
				MoveTowardsTarget();
				// The target counts as near only while it exists, is not destroyed and lies within
				// DISTANCE_TO_LEADER_THRESHOLD.
				bool leaderIsNear = target != null && !target.isDestroyed() && Vector3.Distance(target.GetGameObject().transform.position, transform.position) < DISTANCE_TO_LEADER_THRESHOLD;
				if (nearbyEnemies > NEARBY_ENEMIES_THRESHOLD || leaderIsNear) {
					// Example: after an attack at elapsedTime 1.0, the next one can happen only
					// once elapsedTime goes past 4.0.
					if (elapsedTime > lastAttackTime + ATTACK_COOLDOWN_TIME) {
						lastAttackTime = elapsedTime;
						Attack(target);
					}
				}
			}
			// Runs outside the action-phase check, so the target and count stay current while the
			// enemy is idle.
			if (elapsedTime > lastTargetTime + FIND_NEW_TARGET_TIME) {
				lastTargetTime = elapsedTime;
				nearbyEnemies = GetNearbyEnemyCount();
				target = MyActor.unit.FindTarget();
				if (target != null) {
					Util.SetSpriteOrientation(myActor, target.GetGameObject().transform.position - transform.position);
					FocusRequested();
				} else {
					FocusRelinquished();
				}
			}
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);
		}
	}

	private void MoveTowardsTarget() {
		if (target != null && !target.isDestroyed()) {
			if (MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle) {
				MyActor.unit.SetState(MyActor.unit.unitStates.running);
			}
			//Sets the enemy velocity towards its target.
			Vector3 velocity = target.GetGameObject().transform.position - gameObject.transform.position;
			// Sets velocity directly to a tenth of the unit's speed stat, for steady movement
			// without acceleration.
			rigidbody.velocity = velocity.normalized * (myActor.unit.GetSpeed()/10);
		} else {
			rigidbody.velocity = new Vector3(0, 0, 0);
			if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle) {
				MyActor.unit.SetState(MyActor.unit.unitStates.idle);
			}
		}
	}

	private void Attack(IDestructible target) {
		if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
			MyActor.unit.SetTarget(target);
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
	}

	/// <summary>
	/// Bumping into a Prop starts an attack on it, unless the unit is already attacking.
	/// </summary>
	private void OnCollisionEnter(Collision collision) {
		if (collision.collider.gameObject.tag == "Prop" && MyActor != null && MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
			MyActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
	}

	private int GetNearbyEnemyCount() {
		int enemies = 0;
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, myActor.unit.GetAttackRadius());
		foreach (var hitCollider in hitColliders) {
			if (hitCollider.gameObject.tag == "Mobster" || hitCollider.gameObject.tag == "Leader") {
				Unit target = hitCollider.gameObject.GetComponent<Unit>();
				// While this unit is blinded the count stays at zero, so only a near target can
				// start an attack.
				if (!target.IsStealthModeActive() && !MyActor.unit.isBlinded) {
					enemies++;
				}
			}
		}
		
		return enemies;
	}
}
