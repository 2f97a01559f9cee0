/*
 * Chases the nearest visible enemy within threatRadius, or only the leader when attackOnlyLeader
 * is set. It attacks once that enemy is within attackRange. The loop ticks at random 0.3–0.5 s
 * intervals and retargets after more than half a second of summed waits. Losing over 20% of health
 * since the last reference point starts a five-second rage that raises animation speed, size,
 * range, attack and defense; ExitRageMode then undoes these changes.
 */
using System;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class BersekerBehaviour : AIBehaviour {

	private const float findNewTargetTime = 0.5f;
	private const float rageTime = 5.0f;
	private const float attackIncreaseFactor = 2f;
	private const float defenseIncreaseFactor = 4f;
	private const float scaleIncreaseFactor = 1.5f;
	private const float attackRangeIncreaseFactor = 3.0f;
	private const float clipSpeedIncreaseFactor = 2f;

	public bool attackOnlyLeader;
	public float maxVelocity = 2.0f;
	public float threatRadius = 3f;
	private float attackRange = 1f;
	private GameObject target;
	private float elapsedTime;
	private bool rageMode = false;
	private Actor myActor;
	private float lastHealthRatio = 1f;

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
		MyActor = GetComponent<Actor>();
		StartCoroutine("BersekerBehaviourAI");
		MyActor.unit.OnBeingHit += TheyHitMe;
	}
	
	private IEnumerator BersekerBehaviourAI() {
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying) {
			if (isActive && Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase) {
				MoveTowardsTarget();
				if (target != null && Vector3.Distance(target.transform.position, transform.position) < attackRange) {
					Attack((IDestructible)target.GetComponent(typeof(IDestructible)));
				}
			}
			// The timer resets after each search, so retargeting usually happens every second or
			// third tick.
			if (elapsedTime > findNewTargetTime) {
				FindTarget();
				elapsedTime = 0;
			}
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);
		}
	}

	private void MoveTowardsTarget() {
		if (target != null) {
			if (MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle) {
				MyActor.unit.SetState(MyActor.unit.unitStates.running);
			}
			//Sets the enemy velocity towards its target.
			Vector3 velocity = target.transform.position - gameObject.transform.position;
			// Velocity is set directly to maxVelocity toward the target, with no acceleration.
			rigidbody.velocity = velocity.normalized * maxVelocity;
		} else {
			rigidbody.velocity = new Vector3(0, 0, 0);
		}
	}

	private void FindTarget() {
		System.Collections.ArrayList enemies = new System.Collections.ArrayList();
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
		foreach (var hitCollider in hitColliders) {
			// In leader-only mode mobsters are ignored. A blinded unit collects no targets at all.
			if (attackOnlyLeader) {
				if (hitCollider.gameObject.tag == "Leader") {
					Unit target = hitCollider.gameObject.GetComponent<Unit>();
					if (!target.IsStealthModeActive() && !MyActor.unit.isBlinded) {
						enemies.Add(hitCollider.gameObject);
					}
				}
			} else if (hitCollider.gameObject.tag == "Mobster" || hitCollider.gameObject.tag == "Leader") {
				Unit target = hitCollider.gameObject.GetComponent<Unit>();
				if (!target.IsStealthModeActive() && !MyActor.unit.isBlinded) {
					enemies.Add(hitCollider.gameObject);
				}
			}
		}
		
		if (enemies.Count > 0) {
			// Sorted nearest first, so index 0 is the closest visible enemy.
			enemies.Sort(new gameObjectDistanceComparer(transform.position));
			target = (GameObject)enemies[0];
			FocusRequested();
		} else {
			target = null;
			FocusRelinquished();
		}
	}

	private void Attack(IDestructible target) {
		if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
			MyActor.unit.SetTarget(target);
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
	}

	private void OnCollisionEnter(Collision collision) {
		if (collision.collider.gameObject.tag == "Prop" && MyActor != null && MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
			MyActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
	}

	private void EnterRageMode() {
		rageMode = true;
		tk2dSpriteAnimator clip = MyActor.gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		// ExitRageMode undoes each change with factors (0.5, 1/1.5, 1/3) and subtracts the attack and
		// defense constants. The fixed 0.5 must stay the reciprocal of clipSpeedIncreaseFactor.
		clip.ClipFps *= clipSpeedIncreaseFactor;
		MyActor.gameObject.transform.localScale = new Vector3(MyActor.gameObject.transform.localScale.x * scaleIncreaseFactor, MyActor.gameObject.transform.localScale.y * scaleIncreaseFactor, MyActor.gameObject.transform.localScale.z * scaleIncreaseFactor);
		// With the default values, attackRange goes from 1 to 3, and scale goes to 1.5 times its
		// size on each axis.
		attackRange *= attackRangeIncreaseFactor;
		MyActor.unit.AdjustAttack(attackIncreaseFactor);
		MyActor.unit.AdjustDefense(defenseIncreaseFactor);
	}

	private void ExitRageMode() {
		rageMode = false;
		tk2dSpriteAnimator clip = MyActor.gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		clip.ClipFps *= 0.5f;
		MyActor.gameObject.transform.localScale = new Vector3(MyActor.gameObject.transform.localScale.x * (1/scaleIncreaseFactor), MyActor.gameObject.transform.localScale.y * (1/scaleIncreaseFactor), MyActor.gameObject.transform.localScale.z * (1/scaleIncreaseFactor));
		attackRange *= 1/attackRangeIncreaseFactor;
		MyActor.unit.AdjustAttack(-attackIncreaseFactor);
		MyActor.unit.AdjustDefense(-defenseIncreaseFactor);
		// Takes the current health as the new reference, so the next rage needs another 20% loss
		// counted from the end of this one.
		lastHealthRatio = MyActor.unit.GetCurrentHealthRatio();
	}

	private void TheyHitMe(Unit myUnit) {

		// Example: with a reference of 1.0, a hit down to 0.75 is a 0.25 loss, which starts rage.
		// Hits during rage do nothing, because rageMode blocks re-entry.
		if (lastHealthRatio - myUnit.GetCurrentHealthRatio() > 0.2f && !rageMode) {
			EnterRageMode();
			lastHealthRatio = myUnit.GetCurrentHealthRatio();
			
			StartCoroutine(WaitAndStopRage());
		}
	}

	/// <summary>
	/// Rage always lasts rageTime seconds from the hit that started it, and no other path ends it.
	/// </summary>
	private IEnumerator WaitAndStopRage() {
		yield return new WaitForSeconds(rageTime);
		ExitRageMode();
	}
}
