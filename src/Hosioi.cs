/*
 * Runs a ranged enemy that stays dormant until the mob comes within 10 units, then keeps 3–5 units
 * from a jittered point near the mob and throws fireballs at it. HosioiBehaviour ticks every 0.1 s
 * during the action phase, refreshes targetPosition every 0.5 s and checks proximity on each tick.
 * The idle and moving states start an attack by pushing specialAttacking once the attack timer has
 * run out. SpecialAttack launches the fireball, returns the unit to idle and rearms the timer for
 * another 1–2 s.
 */
using UnityEngine;
using System.Collections;

public class Hosioi : Enemy 
{
	private const float FIREBALL_RANGE 		= 5.0f;
	private const float TARGET_SAFE_DISTANCE = 2.0f;
	private const float FIND_NEW_TARGET_TIME = 0.5f;
	private const float MIN_TIME_ATTACK 	= 1f;
	private const float MAX_TIME_ATTACK  	= 2f;
	private const float FRAME_WAIT_TIME		= 0.1f;
	private const float MIN_IDLE_TIME		= 0.5f;
	private const float MAX_IDLE_TIME		= 2f;
	private const float DISTANCE_TO_ACTIVATION 	= 10.0f;

	/// <summary>
	/// Advances by 0.1 on each tick, whatever the game phase.
	/// </summary>
	private float elapsedTime;
	private float findTargetTimer;
	private float attackTargetTimer;
	/// <summary>
	/// With attackTargetTimer at 0, the first throw needs elapsedTime above 2.0.
	/// </summary>
	private float nextAttackTimer = 2.0f;
	private float idleTimer;
	/// <summary>
	/// A fixed speed that does not use GetSpeed.
	/// </summary>
	private float moveSpeed = 1.25f;
	private float fireballProjectileForce = 750;
	
	private Vector3 targetPosition;

	/// <summary>
	/// Starts dormant; CheckForMobProximity wakes it.
	/// </summary>
	private HosioiState currentState = HosioiState.inactive;

	void Start()
	{
		this.unitStates.specialAttacking = this.gameObject.AddComponent<SpecialAttacking>();
		StartCoroutine(HosioiBehaviour());
	}
	
	IEnumerator HosioiBehaviour()
	{
		while(this.GetCurrentState() != this.unitStates.dying)
		{
			if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
			{	
				if(currentState == HosioiState.idle)
				{
					// PushState can refuse; then currentState stays idle, and the idle timer check
					// below may switch to moving.
					if(IsTimeToAttack() && isBlinded == false && FindTarget()!= null)
					{	
						bool isStateChanged = this.PushState(this.unitStates.specialAttacking);
						if(isStateChanged)
						{
							currentState = HosioiState.attacking;
						}
					}
					
					// idleTimer is set 0.5–2 s ahead on waking and after each throw.
					if(currentState == HosioiState.idle && elapsedTime > idleTimer)
					{
						currentState = HosioiState.moving;
					}
				}
				else if(currentState == HosioiState.moving)
				{
					Move();
					
					if(IsTimeToAttack() && isBlinded == false && FindTarget()!= null)
					{							
						bool isStateChanged = this.PushState(this.unitStates.specialAttacking);
						if(isStateChanged)
						{
							currentState = HosioiState.attacking;
						}

						// Facing target when starting the attack
						if(targetPosition.x > transform.position.x && horizontalFacing == HorizontalFacingDirection.Left ||
						   targetPosition.x < transform.position.x && horizontalFacing == HorizontalFacingDirection.Right)
						{
							FlipHorizontalFacing();
							this.myActor.sprite.FlipX = !this.myActor.sprite.FlipX;
							if(this.myActor.secondaySprite != null)
							{
								for(int i = 0; i < this.myActor.secondaySprite.Length; i++)
								{
									this.myActor.secondaySprite[i].FlipX = !this.myActor.secondaySprite[i].FlipX;
								}
							}
						}
					}
				}
				else if(currentState == HosioiState.attacking)
				{
					// Stop and shoot the enemyAttack()
				}
				else if(currentState == HosioiState.inactive)
				{
				}
				
				// Find a new position, every time findTimer is greater than FIND_NEW_TARGET_TIME, to throw againts him
				// so he can´t hide
				if(elapsedTime > findTargetTimer + FIND_NEW_TARGET_TIME)
				{
					findTargetTimer = elapsedTime;		
						
					this.targetPosition = FindTargetPosition();
					Util.SetSpriteOrientation(myActor, this.targetPosition - this.transform.position);
				}	
				// Runs after the state logic, so a mob that leaves range sends the unit dormant
				// from the next tick.
				CheckForMobProximity();
			}
			
			// Wait a fraction of a second
			elapsedTime += FRAME_WAIT_TIME;
			yield return new WaitForSeconds(FRAME_WAIT_TIME);
		}
	}
	
	private void CheckForMobProximity()
	{
		if(Singleton<GameManager>.Instance.GetMob() != null)
		{	
			float distance = Vector3.Distance(transform.position, Singleton<GameManager>.Instance.GetMob().GetChaseePos());
			// Example: a chasee 12 units away makes it inactive; at 8 units it tries to go idle.
			if(distance > DISTANCE_TO_ACTIVATION)
			{
				if(currentState != HosioiState.inactive)
				{
					currentState = HosioiState.inactive;
				}
			}
			else
			{
				if(currentState == HosioiState.inactive)
				{
					// If SetState refuses, currentState stays inactive and the next tick tries
					// again.
					bool isStateChanged = this.myActor.unit.SetState(this.myActor.unit.unitStates.idle);
					if(isStateChanged)
					{
						currentState = HosioiState.idle;
					}
					idleTimer = elapsedTime + Random.Range(MIN_IDLE_TIME, MAX_IDLE_TIME);
				}
			}
		}
	}
	
	private bool IsTimeToAttack()
	{
		// Example: after a throw at 10.0 with nextAttackTimer 1.4, the next throw is allowed once
		// elapsedTime passes 11.4.
		return elapsedTime > attackTargetTimer + nextAttackTimer;
	}

	/// <summary>
	/// Works in three bands: closer than 3 it retreats straight away from the target, farther than
	/// 5 it approaches, and in between it stops and goes idle. Example: at distance 2 it backs off
	/// at 1.25 units per second.
	/// </summary>
	private void Move()
	{
		float distance = Vector3.Distance(transform.position, targetPosition); 
		if(distance < 3.0f)
		{
			// Safe area
			Vector3 moveToPosition = this.transform.position - targetPosition;	
			
			if(this.myActor.unit.GetCurrentState() == this.myActor.unit.unitStates.idle)
			{
				this.myActor.unit.SetState(this.myActor.unit.unitStates.running);
			}
			
			this.rigidbody.velocity = moveToPosition.normalized * moveSpeed;
		}				
		else if(distance > FIREBALL_RANGE)
		{
			// To far away so move towards it
			Vector3 moveToPosition = targetPosition - this.transform.position;
			
			if(this.myActor.unit.GetCurrentState() == this.myActor.unit.unitStates.idle)
			{
				this.myActor.unit.SetState(this.myActor.unit.unitStates.running);
			}
			
			this.rigidbody.velocity = moveToPosition.normalized * moveSpeed;
		}
		else
		{
			// Stay where you are. Safe and far enough from target to throw a fireball
			this.rigidbody.velocity = new Vector3(0, 0, 0);
			
			if(this.myActor.unit.GetCurrentState() == this.myActor.unit.unitStates.running)
			{
				this.myActor.unit.SetState(this.myActor.unit.unitStates.idle);
			}
		}
	}
	
	/// <summary>
	/// Adds up to ±0.5 jitter on x and z to the mob's chasee position; returns Vector3.zero when
	/// there is no mob.
	/// </summary>
	private Vector3 FindTargetPosition()
	{
		// Find a random position around the player
		if(Singleton<GameManager>.Instance.GetMob() != null)
		{
			Vector3 tempTargetPosition = Singleton<GameManager>.Instance.GetMob().GetChaseePos();
			tempTargetPosition.x += Random.Range(-0.5f, 0.5f);
			tempTargetPosition.z += Random.Range(-0.5f, 0.5f);

			return tempTargetPosition;
		}
		
		return Vector3.zero;
	}
	
	public override void SpecialAttack(int index)
	{
		// Throw a fireball
		GameObject fireball = (GameObject)Object.Instantiate(Singleton<GameManager>.Instance.prefabs.projectiles.fireball);
		// Keeps the new fireball from colliding with its thrower at spawn.
		Physics.IgnoreCollision(gameObject.collider, fireball.collider);
		// Spawns 4/3 of the collider's half-height above the unit's position.
		fireball.transform.position = new Vector3(transform.position.x, transform.position.y + gameObject.collider.bounds.extents.y*(4f/3f), transform.position.z);

		Vector3 dir = new Vector3((targetPosition - fireball.transform.position).x, (targetPosition - fireball.transform.position).y, (targetPosition - fireball.transform.position).z);
		// The normalized direction makes the launch force 750 whatever the distance.
		fireball.rigidbody.AddForce(dir.normalized * fireballProjectileForce);

		bool isStateChanged = this.myActor.unit.SetState(this.myActor.unit.unitStates.idle);
		if(isStateChanged)
		{
			currentState = HosioiState.idle;
		}
		idleTimer = elapsedTime + Random.Range(MIN_IDLE_TIME, MAX_IDLE_TIME);
		
		// Infinite attack
		this.attackTargetTimer = this.elapsedTime;
		// The next throw comes 1–2 s of elapsedTime after this one.
		this.nextAttackTimer = Random.Range(MIN_TIME_ATTACK, MAX_TIME_ATTACK);
	}
	
	
	protected override void PlayDeathSound()
	{
		Singleton<SoundManager>.Instance.PlaySound("Enemies/firethrower/sfx_enemy_firethrower_death", gameObject);
	}
	
	/// <summary>
	/// inactive is both the start state and the state while the mob is beyond
	/// DISTANCE_TO_ACTIVATION; attacking does nothing until SpecialAttack returns it to idle.
	/// </summary>
	private enum HosioiState
	{
		idle = 0,
		moving,
		attacking,
		inactive
	}
}
