/*
 * Drives a ranged enemy that stays inactive until the mob comes within reach. It then alternates
 * between idling, moving to keep a band of distance from the mob, and firing fireballs at a point
 * near it. A coroutine ticks every FRAME_WAIT_TIME and advances its own elapsedTime clock, and the
 * idle, attack and retargeting timers are all compared against that clock. Attacks go through the
 * specialAttacking unit state, and SpecialAttack launches the projectile and resets the Saint to
 * idle with a fresh cooldown. A hit that costs more than a fifth of health since the last baseline
 * starts a timed rage that enlarges the Saint, speeds its animation, raises attack and defense and
 * shortens the cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Saint : Enemy
{
	/// <summary>
	/// Local behaviour state, kept separate from the unit state machine; inactive means the mob is
	/// out of range.
	/// </summary>
	private enum SaintState{
		idle,
		moving,
		attacking,
		inactive
	}

	private const float FIREBALL_RANGE = 5f;
	private const float TARGET_SAFE_DISTANCE = 2f;
	private const float FIND_NEW_TARGET_TIME = .5f;

	private const float MIN_TIME_ATTACK = 2f;
	private const float MAX_TIME_ATTACK = 4f;

	private const float FRAME_WAIT_TIME = .1f;
	private const float MIN_IDLE_TIME = 0.5f;
	private const float MAX_IDLE_TIME = 2f;
	private const float DISTANCE_TO_ACTIVATION = 10f;

	private const float rageTime = 5f;
	private const float attackIncreaseFactor = 4f;
	private const float defenseIncreaseFactor = 4f;

	private const float scaleIncreaseFactor = 1.5f;
	private const float clipSpeedIncreaseFactor = 2f;

	/// <summary>
	/// Cooldown added to attackTargetTimer; starting at MAX_TIME_ATTACK with attackTargetTimer at 0
	/// means the first shot can come only once elapsedTime passes 4.
	/// </summary>
	private float nextAttackTimer = MAX_TIME_ATTACK;

	private float moveSpeed = 1.25f;
	private float fireballProjectileForce = 3000f;

	private SaintState currentState = SaintState.inactive;

	/// <summary>
	/// Advanced by FRAME_WAIT_TIME on every coroutine tick, including ticks outside the action
	/// phase, so every timer below is measured on this clock rather than Time.time.
	/// </summary>
	private float elapsedTime = 0f;
	private float findTargetTimer = 0f;
	private float attackTargetTimer = 0f;
	private float idleTimer = 0f;

	private Vector3 targetPosition;

	private bool rageMode = false;
	/// <summary>
	/// Health ratio that each hit is compared with; a drop of more than 0.2 from it starts rage.
	/// </summary>
	private float lastHealthRatio = 1f;

	void Start ()
	{
		SetBasicStats (UnitTypes.Saint, false);

		unitStates.specialAttacking = gameObject.AddComponent<SpecialAttacking> ();
		StartCoroutine (SaintBehaviour ());

		// Each hit is routed to TheyHitMe to check for rage.
		OnBeingHit += TheyHitMe;
	}

	IEnumerator  SaintBehaviour () {
		while (GetCurrentState () != unitStates.dying){
			if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase){
				// The attacking state has no branch here; apart from CheckForMobProximity
				// deactivating it, only SpecialAttack moves currentState back to idle.
				if(currentState == SaintState.idle){
					// An attack needs the cooldown expired, no blindness and a target from
					// FindTarget; PushState can refuse, in which case the Saint keeps its state
					// and retries next tick.
					if(IsTimeToAttack() && !isBlinded && FindTarget() != null){
						bool isStateChanged = PushState(unitStates.specialAttacking);
						if(isStateChanged){
							currentState = SaintState.attacking;
						}
					}
					if(elapsedTime > idleTimer){
						currentState = SaintState.moving;
					}
				}
				else if(currentState == SaintState.moving){
					Move();
					if(IsTimeToAttack() && !isBlinded && FindTarget() != null){
						bool isStateChanged = PushState(unitStates.specialAttacking);
						if(isStateChanged){
							currentState = SaintState.attacking;
						}
					}
				}

				// The aim point is refreshed about every 0.5 of elapsedTime in every state, so
				// movement and shots follow the mob with a short lag.
				if(elapsedTime > findTargetTimer + FIND_NEW_TARGET_TIME){
					findTargetTimer = elapsedTime;
					targetPosition = FindTargetPosition();
				}

				CheckForMobProximity();
			}

			elapsedTime += FRAME_WAIT_TIME;

			yield return new WaitForSeconds(FRAME_WAIT_TIME);
		}
	}
	
	private void CheckForMobProximity() {
		if( Singleton<GameManager>.Instance.GetMob() != null ){
			float distance = Vector3.Distance(transform.position, Singleton<GameManager>.Instance.GetMob().GetChaseePos());
			// Beyond 10 units from the mob's chasee position the Saint drops to inactive, and its
			// velocity is then no longer changed by Move.
			if( distance > DISTANCE_TO_ACTIVATION)
			{
				if(currentState != SaintState.inactive){
					currentState = SaintState.inactive;
				}
			}else{
				if (currentState == SaintState.inactive){
					bool isChanged = myActor.unit.SetState(myActor.unit.unitStates.idle);
					if(isChanged){
						currentState = SaintState.idle;
					}
					// Idle lasts a random 0.5 to 2 on the elapsedTime clock before the coroutine
					// switches to moving.
					idleTimer = elapsedTime + Random.Range(MIN_IDLE_TIME, MAX_IDLE_TIME);
				}
			}
		}
	}

	private bool IsTimeToAttack(){
		// Example: a shot at elapsedTime 10 with a cooldown of 3 allows the next one once
		// elapsedTime exceeds 13.
		return elapsedTime > attackTargetTimer + nextAttackTimer;
	}

	private void Move()
	{
		// Keeps the Saint in a band around the target: closer than 3 it backs away, farther than
		// FIREBALL_RANGE (5) it closes in, and between the two it stops and returns to the idle
		// animation.
		float distance = Vector3.Distance(transform.position, targetPosition);

		if( distance < 3f)
		{	
			Vector3 directionAvoidance = transform.position - targetPosition;

			// Only an idle unit is switched to running, so other unit states such as
			// specialAttacking are not overwritten.
			if(myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle){
				myActor.unit.SetState(myActor.unit.unitStates.running);
			}

			rigidbody.velocity = directionAvoidance.normalized * moveSpeed;
		} 
		else if( distance > FIREBALL_RANGE )
		{	
			Vector3 direction = targetPosition - transform.position;

			if(myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle){
				myActor.unit.SetState(myActor.unit.unitStates.running);
			}
			
			rigidbody.velocity = direction.normalized * moveSpeed;
		}
		else
		{
			rigidbody.velocity = new Vector3(0f,0f,0f);

			if(myActor.unit.GetCurrentState() == myActor.unit.unitStates.running){
				myActor.unit.SetState(myActor.unit.unitStates.idle);
			}
		}
	}

	private Vector3 FindTargetPosition()
	{
		if( Singleton<GameManager>.Instance.GetMob() != null ){
			Vector3 mobPos = Singleton<GameManager>.Instance.GetMob().GetChaseePos();
			// Jitters the aim point by up to TARGET_SAFE_DISTANCE/4, that is ±0.5, on x and z so
			// it does not sit exactly on the chasee position.
			mobPos.x += Random.Range(-TARGET_SAFE_DISTANCE/4, TARGET_SAFE_DISTANCE/4);
			mobPos.z += Random.Range(-TARGET_SAFE_DISTANCE/4, TARGET_SAFE_DISTANCE/4);
			return mobPos;
		}
		// With no mob the target falls back to the world origin.
		return Vector3.zero;
	}
	
	public override void SpecialAttack(int index)
	{
		GameObject fireball = (GameObject) Instantiate( Singleton<GameManager>.Instance.prefabs.projectiles.fireball );
		// Ignoring collision between the Saint and its fireball keeps the projectile from striking
		// its own shooter as it spawns.
		Physics.IgnoreCollision( gameObject.collider , fireball.collider);
		// Spawns the fireball above the pivot at four thirds of the collider's half-height.
		fireball.transform.position = new Vector3(transform.position.x, transform.position.y + gameObject.collider.bounds.extents.y * 4/3 , transform.position.z);
		Vector3 direction = new Vector3((targetPosition - fireball.transform.position).x, (targetPosition - fireball.transform.position).y, (targetPosition - fireball.transform.position).z);
		
		
		Vector3 p1 = Camera.main.WorldToScreenPoint(targetPosition);
		Vector3 p2 = Camera.main.WorldToScreenPoint(fireball.transform.position);
		
		// Rotation is worked out in screen space so the sprite matches the flight as seen on
		// camera. Example: a target straight right gives atan 0, plus 180 because p1.x is larger,
		// minus 180, so z is 0; straight left gives 0 minus 180, so -180.
		float angle = Mathf.Atan((p1-p2).y/(p1-p2).x) * 180.0f / Mathf.PI;
		
		if (p1.x >p2.x)
		{
			angle = angle + 180f;
		}
		
		fireball.transform.eulerAngles = new Vector3(0f, 0f, angle -180);

		// Force is applied once along the normalized world-space direction, so its size does not
		// depend on the distance to the target.
		fireball.rigidbody.AddForce (direction.normalized * fireballProjectileForce);

		bool isChanged = myActor.unit.SetState(myActor.unit.unitStates.idle);
		if(isChanged){
			currentState = SaintState.idle;
		}
		idleTimer = elapsedTime + Random.Range(MIN_IDLE_TIME, MAX_IDLE_TIME);
		// The cooldown restarts from this shot.
		attackTargetTimer = elapsedTime;

		if(rageMode){
			// Rage divides the 2 to 4 cooldown by 6, giving about 0.33 to 0.67 between shots.
			nextAttackTimer = Random.Range(MIN_TIME_ATTACK, MAX_TIME_ATTACK)/6;
		}else{
			nextAttackTimer = Random.Range(MIN_TIME_ATTACK, MAX_TIME_ATTACK);
		}
	}

	protected override void PlayDeathSound(){
		Singleton<SoundManager>.Instance.PlaySound("Enemies/sfx_MediumEnemy_generic/sfx_MediumEnemy_dies_bodyfall",this.gameObject);
	}

	private void EnterRageMode(){
		rageMode = true;

		tk2dSpriteAnimator anim = gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		// ExitRageMode undoes each rage change by multiplying by the inverse factor, so both
		// methods must use the same factors.
		anim.ClipFps *= clipSpeedIncreaseFactor;

		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * scaleIncreaseFactor, gameObject.transform.localScale.y * scaleIncreaseFactor, transform.localScale.z * scaleIncreaseFactor);

		AdjustAttack(attackIncreaseFactor);
		AdjustDefense(defenseIncreaseFactor);
	}

	private void ExitRageMode(){
		rageMode = false;

		tk2dSpriteAnimator anim = gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		anim.ClipFps *= 1/clipSpeedIncreaseFactor;

		gameObject.transform.localScale = new Vector3(transform.localScale.x * 1/scaleIncreaseFactor, transform.localScale.y * 1/scaleIncreaseFactor, transform.localScale.z * 1/scaleIncreaseFactor);

		AdjustAttack(1/attackIncreaseFactor);
		AdjustDefense(1/defenseIncreaseFactor);

		// Resetting the baseline here means the next rage needs a further drop of more than 0.2
		// from the health held when rage ended.
		lastHealthRatio = GetCurrentHealthRatio();
	}

	private void TheyHitMe(Unit myUnit)
	{
		// Example: with lastHealthRatio 1.0, a hit leaving 0.75 gives a drop of 0.25, so rage
		// starts and the baseline becomes 0.75; hits during rage are skipped by the !rageMode
		// check.
		if(lastHealthRatio - myUnit.GetCurrentHealthRatio() > 0.2f && !rageMode){
			EnterRageMode();
			lastHealthRatio = myUnit.GetCurrentHealthRatio();
			StartCoroutine(WaitAndStopRage());
		}
	}

	IEnumerator WaitAndStopRage()
	{
		// Rage ends after rageTime (5) seconds of scaled game time.
		yield return new WaitForSeconds(rageTime);
		ExitRageMode();
	}
}
