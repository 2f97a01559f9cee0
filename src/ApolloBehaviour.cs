/*
 * Runs a boss as a state machine inside a coroutine that Activate starts, ticking every waitTime
 * and advancing elapsedTime by the same step. ChooseNextAction fills the futureStates stack with a
 * short plan of moves, idles, arrow volleys, melee attacks or a special attack, then pops the next
 * state into currentState. The special attack first walks to the waypoint nearest the spawn point,
 * then makes the intact statues destructible and shows pillar rays. It ends when the unit reports
 * the attack finished or when a statue breaks, and a broken statue also damages the boss. Hits
 * that push health below two thresholds raise speedMultiplier, which scales idle time, force and
 * speed cap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApolloBehaviour : AIBehaviour {

	private const float SPECIAL_ATTACK_WAIT_TIME = 2.0f;
	private const float IDLE_MIN_TIME = 0.5f;
	private const float IDLE_MAX_TIME = 1.5f;
	private const int ENEMIES_NEAR_THRESHOLD = 5;
	private const int MIN_ENEMIES_FOR_BERSERK_MODE = 10;
	private const float fastModeSpeedMultiplier = 1.5f;
	private const float superFastModeSpeedMultiplier = 3.0f;
	private const float chaseSpeed = 7500.0f;
	private const float MOVE_MAX_WAIT_TIME = 3.0f;
	private const float DAMAGE_ON_PILLAR_DESTROYED = 500.0f;

	public GameObject[] ignoreCollision;
	public GameObject exclamationMark;
	/// <summary>
	/// Tick length of the AI loop. elapsedTime and moveTimer add this value once per tick, so their
	/// timeouts count ticks and not measured time.
	/// </summary>
	private float waitTime = 0.05f;
	private float threatRadius = 1f;
	private
	 GameObject[] wayPoints;
	private GameObject startWayPoint;
	private Actor myActor;
	private float elapsedTime;
	/// <summary>
	/// A negative value means no idle deadline is set yet. The idle state sets one on entry and
	/// resets it to -1 when the deadline passes.
	/// </summary>
	private float idleTime = -1;
	private ApolloStates currentState = ApolloStates.intro;
	/// <summary>
	/// A stack, so the state pushed last runs first. ChooseNextAction only refills it when it is
	/// empty.
	/// </summary>
	private Stack<ApolloStates> futureStates = new Stack<ApolloStates>();
	private IDestructible[] areaAttackTargets;
	private List<PilarRayFX> pilarRayEffectList = new List<PilarRayFX>();
	private ParticleSystem movementFX;
	public ArrangeableStatue[] arrangeableStatues;
	private float maxVelocity = 3.0f;
	private bool fastMode = false;
	private bool superFastMode = false;
	private float speedMultiplier = 1;
	/// <summary>
	/// Constants.NULL_VECTOR marks that no move target is chosen. The moving state picks a new one
	/// whenever it sees this value.
	/// </summary>
	private Vector3 movePos = Constants.NULL_VECTOR;
	private float moveTimer = 0;

	/// <summary>
	/// Fetches the Actor lazily, so methods that run before Start still get a component.
	/// </summary>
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

	private void Start() {
		MyActor = GetComponent<Actor>();
		currentState = ApolloStates.intro;
		exclamationMark.SetActive(false);
		MyActor.unit.OnBeingHit += TheyHitMe;
		MyActor.unit.OnDeath += IDie;
		// Each assigned statue reports its destruction to StatueDestroyed, which cancels a running
		// special attack.
		foreach (ArrangeableStatue arrangeableStatue in arrangeableStatues) {
			if (arrangeableStatue != null) {
				arrangeableStatue.OnPropDestroyed += StatueDestroyed;
			}
		}
		foreach (GameObject GO in ignoreCollision) {
			Physics.IgnoreCollision(gameObject.collider, GO.collider, true);
		}

		// Sorts the tagged waypoints by distance from the boss's starting position and keeps the
		// nearest as the special-attack start point. At least one object tagged WayPoint must
		// exist, or indexing the empty array throws.
		GameObject[] wayPoints = GameObject.FindGameObjectsWithTag("WayPoint");
		System.Array.Sort(wayPoints, new gameObjectDistanceToPointComparer(transform.position));
		startWayPoint = wayPoints[0];
	}

	override public void Activate() {
		StartCoroutine(ApolloBehaviourAI());
	}

	private IEnumerator ApolloBehaviourAI() {
		// Keeps ticking until the unit enters its dying state. Each case either waits for an event
		// callback or moves on through ChooseNextAction.
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying) {
			switch (currentState) {
				case ApolloStates.idle:
					// Only on entering idle: stop the body, freeze it in place and drop any
					// leftover movement effect.
					if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle) {
						rigidbody.velocity = new Vector3(0, 0, 0);
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						if (movementFX != null) {
							Destroy(movementFX.gameObject);
						}
						MyActor.unit.SetState(MyActor.unit.unitStates.idle);
					}
					if (idleTime < 0) {
						// Example: a roll of 1.0 with speedMultiplier 1.5 ends idle about 0.67 s
						// of ticks after the current elapsedTime. Faster modes give shorter
						// pauses.
						idleTime = elapsedTime + Random.Range(IDLE_MIN_TIME, IDLE_MAX_TIME)/speedMultiplier;
					}
					FindTarget();
					// More than five visible enemies close by sets the deadline to 0, so the check
					// after the yield ends the idle at once.
					if (areaAttackTargets != null && areaAttackTargets.Length > ENEMIES_NEAR_THRESHOLD) {
						idleTime = 0;
					}
					yield return null;

					if (elapsedTime >= idleTime) {
						idleTime = -1;
						ChooseNextAction();
					}
					break;

				case ApolloStates.intro:
					// The intro waits IDLE_MAX_TIME once, then always opens with an arrow volley.
					yield return new WaitForSeconds(IDLE_MAX_TIME);
					currentState = ApolloStates.shootingArrows;
					break;

				case ApolloStates.moving:
					if (movePos == Constants.NULL_VECTOR) {
						ChooseMovePos();
					}
					MoveTowardsMovePos();
					moveTimer += waitTime;
					// Arrival means being within half the collider's x extent plus 0.25 on the XZ
					// plane. moveTimer also gives up after MOVE_MAX_WAIT_TIME worth of ticks (60
					// ticks of 0.05), so a blocked path cannot stall the boss.
					if (Util.DistanceXZ(transform.position, movePos) < collider.bounds.extents.x/2.0f + 0.25f || moveTimer > MOVE_MAX_WAIT_TIME) {
						rigidbody.velocity = new Vector3(0, 0, 0);
						movePos = Constants.NULL_VECTOR;
						moveTimer = 0;
						ChooseNextAction();
					}
					break;

				case ApolloStates.movingToStartPos:
					MoveTowardsStartPos();
					moveTimer += waitTime;
					if (Util.DistanceXZ(transform.position, startWayPoint.transform.position) < collider.bounds.extents.x/2.0f + 0.25f || moveTimer > MOVE_MAX_WAIT_TIME) {
						rigidbody.velocity = new Vector3(0, 0, 0);
						movePos = Constants.NULL_VECTOR;
						moveTimer = 0;
						// The pushed specialAttack is on the stack, so the ChooseNextAction below
						// pops it straight away. PlayPilarFX runs first so the statues are
						// vulnerable when the attack starts.
						futureStates.Push(ApolloStates.specialAttack);
						PlayPilarFX();
						ChooseNextAction();
					}
					break;

				// Melee only waits here. AttackFinished moves the boss on once the unit's attack
				// ends.
				case ApolloStates.meleeAttack:
					if (movementFX != null) {
						Destroy(movementFX.gameObject);
					}
					break;

				case ApolloStates.shootingArrows:
					if (movementFX != null) {
						Destroy(movementFX.gameObject);
					}
					// The unit state is pushed only once. This case runs again on every tick until
					// the attack-finished event fires.
					if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.specialAttackingTwo) {
						MyActor.unit.PushState(MyActor.unit.unitStates.specialAttackingTwo);
					}
					// Removing the handler before adding it keeps exactly one subscription, even
					// though this runs every tick.
					MyActor.unit.OnSpecialAttackFinished -= SpecialAttackFinished;
					MyActor.unit.OnSpecialAttackFinished += SpecialAttackFinished;
					break;

				case ApolloStates.specialAttack:
					if (movementFX != null) {
						Destroy(movementFX.gameObject);
					}
					// The charge sounds start only on the tick that pushes the state, so the loop
					// is not restarted each tick.
					if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.specialAttacking) {
						MyActor.unit.PushState(MyActor.unit.unitStates.specialAttacking);
						Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_charge_head", gameObject);
						Singleton<SoundManager>.Instance.PlayLoopedSound("Enemies/Bosses/Apollo/sfx_boss_apollo_charge_loop", gameObject);
					}
					MyActor.unit.OnSpecialAttackFinished -= SpecialAttackFinished;
					MyActor.unit.OnSpecialAttackFinished += SpecialAttackFinished;
					break;

			}
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);

		}
	}

	/// <summary>
	/// Both checks run on every hit. A single hit that drops the ratio from above 0.66 to below
	/// 0.33 sets fast mode and then super fast mode, leaving the multiplier at 3.0.
	/// </summary>
	private void TheyHitMe(Unit myUnit) {
		if (myUnit.GetCurrentHealthRatio() < 0.66f && !fastMode) {
			fastMode = true;
			speedMultiplier = fastModeSpeedMultiplier;
		}
		if (myUnit.GetCurrentHealthRatio() < 0.33f && !superFastMode) {
			superFastMode = true;
			speedMultiplier = superFastModeSpeedMultiplier;
		}
	}

	/// <summary>
	/// Runs once per moving tick. It pushes with a large force and then caps speed at maxVelocity
	/// times the multiplier, for example 3 × 1.5 = 4.5.
	/// </summary>
	private void MoveTowardsMovePos() {
		if (movePos != Constants.NULL_VECTOR) {
			if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.running) {
				// The running state, the physics constraints and the movement effect are set only
				// on the transition into running. PlayEffect stores the effect in movementFX,
				// which the idle and attack states destroy.
				rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
				MyActor.unit.SetState(MyActor.unit.unitStates.running);
				Singleton<EffectsManager>.Instance.PlayEffect(out movementFX, Singleton<GameManager>.Instance.prefabs.fxs.diosDesplazamiento, gameObject);
			}
			//Sets the enemy velocity towards its target.
			Vector3 velocity = movePos - gameObject.transform.position;
			rigidbody.AddForce(velocity.normalized * chaseSpeed * speedMultiplier);
			if (rigidbody.velocity.magnitude > maxVelocity * speedMultiplier) {
				rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity * speedMultiplier;
			}
		} else {
			rigidbody.velocity = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Does the same steering as MoveTowardsMovePos, but aimed at startWayPoint and without the
	/// null-target guard.
	/// </summary>
	private void MoveTowardsStartPos() {
		if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.running) {
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
			MyActor.unit.SetState(MyActor.unit.unitStates.running);
			Singleton<EffectsManager>.Instance.PlayEffect(out movementFX, Singleton<GameManager>.Instance.prefabs.fxs.diosDesplazamiento, gameObject);
		}
		Vector3 velocity = startWayPoint.transform.position - gameObject.transform.position;
		rigidbody.AddForce(velocity.normalized * chaseSpeed * speedMultiplier);
		if (rigidbody.velocity.magnitude > maxVelocity * speedMultiplier) {
			rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity * speedMultiplier;
		}
	}

	private void ChooseMovePos() {
		// With more than ten mobs, the boss picks the second or third nearest waypoint, since
		// Random.Range(1, 3) returns 1 or 2 and index 0 (the nearest) is skipped. This needs at
		// least three waypoints. Otherwise it heads for the current position of the mob's chased
		// actor.
		if (Singleton<GameManager>.Instance.GetMobCount() > MIN_ENEMIES_FOR_BERSERK_MODE) {
			GameObject[] wayPoints = GameObject.FindGameObjectsWithTag("WayPoint");
			System.Array.Sort(wayPoints, new gameObjectDistanceToPointComparer(transform.position));
			int random = Random.Range(1, 3);
			movePos = GlobalStuff.GetGroundPos(wayPoints[random].transform.position);
		} else {
			movePos = Singleton<GameManager>.Instance.GetMob().GetChaseeActor().gameObject.transform.position;
		}
	}

	/// <summary>
	/// Builds a new plan only when the queue is empty. Every branch pushes at least one state, so
	/// the final Pop always has something to take.
	/// </summary>
	private void ChooseNextAction() {
		if (futureStates.Count == 0) {
			// A 50% chance of a move batch, never chosen while already moving. Example: two moves
			// where only the second roll adds idle push moving, moving, idle, so idle pops first.
			if (currentState != ApolloStates.moving && Random.Range(0f, 1f) > 0.5f) {
				int movements = Random.Range(1, 3);
				for (int i = 0; i < movements; i++) {
					futureStates.Push(ApolloStates.moving);
					if (Random.Range(0f, 1f) > 0.75f) {
						futureStates.Push(ApolloStates.idle);
					}
				}
			} else {
				// Odds: 45% arrows, 40% melee, and the last 15% tries the special attack. That
				// attempt needs more than ten mobs and at least one intact statue; otherwise it
				// falls back to melee.
				float random = Random.Range(0f, 1f);
				if (random <= 0.45f) {
					futureStates.Push(ApolloStates.shootingArrows);
				} else if (random <= 0.85f) {
					// AttackTarget subscribes AttackFinished and may set currentState itself. The
					// Pop at the end then sets meleeAttack as well.
					AttackTarget();
					futureStates.Push(ApolloStates.meleeAttack);
				} else if (Singleton<GameManager>.Instance.GetMobCount() > MIN_ENEMIES_FOR_BERSERK_MODE) {
						bool arePillarsDestroyed = true;
						foreach (ArrangeableStatue arrangeableStatue in arrangeableStatues) {
							if (arrangeableStatue != null && !arrangeableStatue.isDestroyed()) {
								arePillarsDestroyed = false;
							}
						}
						if (!arePillarsDestroyed) {
							futureStates.Push(ApolloStates.movingToStartPos);
						} else {
							AttackTarget();
							futureStates.Push(ApolloStates.meleeAttack);
						}
				} else {
					AttackTarget();
					futureStates.Push(ApolloStates.meleeAttack);
				} 
			}
		}
		currentState = futureStates.Pop();
	}


	/// <summary>
	/// Fills areaAttackTargets with non-stealthed Mobster or Leader units within threatRadius, or
	/// leaves it null when none are found. The idle state reads only its length.
	/// </summary>
	private void FindTarget() {
		areaAttackTargets = null;
		List<Unit> enemies = new List<Unit>();
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
		foreach (var hitCollider in hitColliders) {
			if (hitCollider.gameObject.tag == "Mobster" || hitCollider.gameObject.tag == "Leader") {
				Unit target = hitCollider.gameObject.GetComponent<Unit>();
				if (!target.IsStealthModeActive()) {
					enemies.Add(target);
				}
			}
		}
		
		if (enemies.Count > 0) {
			areaAttackTargets = enemies.ToArray();
		} 
	}

	private void AttackTarget() {
		// AttackFinished is subscribed only when the attack is actually pushed, which keeps the
		// add and remove paired.
		if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
			currentState = ApolloStates.meleeAttack;
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
			MyActor.unit.OnAttackFinished += AttackFinished;
		}
	}

	private void AttackFinished() {
		MyActor.unit.OnAttackFinished -= AttackFinished;
		StartCoroutine(WaitAndChooseNextAction());
	}

	/// <summary>
	/// Waits one frame before picking the next action, instead of changing state inside the unit's
	/// callback.
	/// </summary>
	private IEnumerator WaitAndChooseNextAction() {
		yield return null;
		ChooseNextAction();
	}

	private void StatueDestroyed(Prop prop) {
		StartCoroutine(WaitAndStopSpecialAttack());
	}

	/// <summary>
	/// After 0.5 s the queued plan is dropped. A running special attack is cancelled as
	/// SpecialAttackFinished would end it, and the boss then always takes
	/// DAMAGE_ON_PILLAR_DESTROYED, whatever state it is in.
	/// </summary>
	private IEnumerator WaitAndStopSpecialAttack() {
		yield return new WaitForSeconds(0.5f);
		futureStates.Clear();
		if (currentState == ApolloStates.specialAttack) {
			MyActor.unit.OnSpecialAttackFinished -= SpecialAttackFinished;
			currentState = ApolloStates.idle;
			StopPilarFX();
			Singleton<SoundManager>.Instance.StopLoopedSound();
			Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_charge_tail", gameObject);
			foreach (ArrangeableStatue arrangeableStatue in arrangeableStatues) {
				if (arrangeableStatue != null && !arrangeableStatue.isDestroyed()) {
					arrangeableStatue.SetIndestructible(true);
				}
			}
		}
		myActor.unit.TakeDamage(null, DAMAGE_ON_PILLAR_DESTROYED, false);
	}

	/// <summary>
	/// Index 0 ends the effects and lets the charge loop play 0.6 s longer before stopping. Every
	/// index locks the remaining statues again and returns to idle.
	/// </summary>
	private void SpecialAttackFinished(int index) {
		MyActor.unit.OnSpecialAttackFinished -= SpecialAttackFinished;
		if (index == 0) {
			StopPilarFX();
			StartCoroutine(WaitAndStopLoopedSound(0.6f));
			Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_charge_tail", gameObject);
		}
		foreach (ArrangeableStatue arrangeableStatue in arrangeableStatues) {
			if (arrangeableStatue != null && !arrangeableStatue.isDestroyed()) {
				arrangeableStatue.SetIndestructible(true);
			}
		}
		currentState = ApolloStates.idle;
	}

	private IEnumerator WaitAndStopLoopedSound(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Singleton<SoundManager>.Instance.StopLoopedSound();
	}

	private void OnCollisionEnter(Collision collision) {
		// A kinematic leader is made dynamic for a short time so the boss's body can shove it. A
		// Prop is hit with 9999 damage.
		if (collision.collider.gameObject.tag == "Leader" && collision.collider.gameObject.rigidbody.isKinematic) {
			StartCoroutine(TemporalDekinematizatio(collision.collider.gameObject));
		} else if (collision.collider.gameObject.tag == "Prop") {
			((IDestructible)collision.collider.gameObject.GetComponent(typeof(IDestructible))).TakeDamage(myActor.unit, 9999, false);
		}
	}

	private void OnCollisionStay(Collision collision) {
		if (collision.collider.gameObject.tag == "Leader" && collision.collider.gameObject.rigidbody.isKinematic) {
			StartCoroutine(TemporalDekinematizatio(collision.collider.gameObject));
		}
	}

	/// <summary>
	/// Saves the target's constraints, frees it for 0.5 s, then restores both kinematic mode and
	/// the saved constraints.
	/// </summary>
	private IEnumerator TemporalDekinematizatio(GameObject target) {
		RigidbodyConstraints initialContraints = target.rigidbody.constraints;
		target.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		target.rigidbody.isKinematic = false;
		yield return new WaitForSeconds(0.5f);
		target.rigidbody.isKinematic = true;
		target.rigidbody.constraints = initialContraints;
	}

	/// <summary>
	/// Drops the statue subscriptions so a statue broken after death no longer starts the
	/// cancel-and-damage coroutine.
	/// </summary>
	private void IDie(Actor me) {
		StopPilarFX();
		Singleton<SoundManager>.Instance.StopLoopedSound();
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_charge_tail", gameObject);
		foreach (ArrangeableStatue arrangeableStatue in arrangeableStatues) {
			if (arrangeableStatue != null) {
				arrangeableStatue.OnPropDestroyed -= StatueDestroyed;
			}
		}
	}

	/// <summary>
	/// Makes every intact statue destructible and spawns a ray object at it, set up with the boss's
	/// position. The list lets StopPilarFX remove them all, and the lights stay lowered until then.
	/// </summary>
	private void PlayPilarFX() {
		foreach (ArrangeableStatue arrangeableStatue in arrangeableStatues) {
			if (arrangeableStatue != null && !arrangeableStatue.isDestroyed()) {
				arrangeableStatue.SetIndestructible(false);
				GameObject fx = new GameObject("PilarRayFX");
				fx.transform.position = arrangeableStatue.gameObject.transform.position;
				PilarRayFX pilarRayFX = fx.AddComponent<PilarRayFX>();
				pilarRayFX.Initialize(transform.position);
				pilarRayEffectList.Add(pilarRayFX);
			}
		}
		Singleton<LightManager>.Instance.LowerLights();
	}

	/// <summary>
	/// Destroys every spawned ray, empties the list and restores the lights. Calling it when no
	/// rays exist only restores the lights.
	/// </summary>
	private void StopPilarFX() {
		foreach (PilarRayFX pilarRayFX in pilarRayEffectList) {
			Destroy(pilarRayFX.gameObject);
		}
		pilarRayEffectList.Clear();
		Singleton<LightManager>.Instance.RestoreLights();
	}

}
