/*
 * Runs one clone spawned by Hermes. Initialize links it to its creator's events and starts a loop
 * that, every 0.3 to 0.5 seconds, walks the clone toward its target and stops it on arrival. The
 * creator drives the rest: a move angle sets a new target offset by the clone's slot, and an
 * attack event pushes the projectile state, whose SpecialAttack fires once and returns the clone
 * to moving. On death it unsubscribes from the creator.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class HermesMirrorImage : Boss 
{
	/// <summary>
	/// Only moving makes the loop steer; specialAttacking holds off steering until
	/// SpecialAttack(1).
	/// </summary>
	enum HermesStates
	{	
		idle,
		moving,
		specialAttacking
	};
	
    private const float BASE_FIREBALL_FORCE				= 1500f;
	private const float MAX_DISTANCE_FROM_START 		= 7f;
	
	/// <summary>
	/// Applied after SetBasicStats in Start.
	/// </summary>
	private const int STARTING_HEALTH					= 50;
	
    private Vector3							startPos;
	Vector3 								movementTarget;
	
	/// <summary>
	/// Total of Hermes plus clones at spawn time, used to space targets; -1 until Initialize.
	/// </summary>
	int 									currentNumCopies	= -1;
	
	HermesStates							currentHermesState;
	
	float 									maxVelocity 		= 5.0f;
	float									speedMultiplier 	= 1;
	
	private ParticleSystem 					movementFX;
	
	float									elapsedTime			= 0;
	
	Hermes									myCreator;
	
	/// <summary>
	/// Slot among the clones, starting at 1; Hermes takes slot 0.
	/// </summary>
	int										myCopyIndex			= -1;
	
	//Initialize values
    void Start()
    {	
		SetBasicStats(UnitTypes.Apollo, false);
		
		areaAttackTargets = new List<IDestructible>();
						
		unitStates.specialAttacking	   		= gameObject.AddComponent<SpecialAttacking>();
		unitStates.specialAttacking.Initialize(0);
		
		unitStates.specialAttackingTwo 		= gameObject.AddComponent<SpecialAttacking>();
		unitStates.specialAttackingTwo.Initialize(1);
		
		unitStates.dying.Initialize(2);
		
		SetMaxHealth(STARTING_HEALTH);
		currentHealth = 50f;
		
		Physics.IgnoreCollision(gameObject.collider, Singleton<GameManager>.Instance.GetTargetController().collider, true);
	}
	
	/// <summary>
	/// Hermes calls this as it spawns each clone: it stores the slot and count, subscribes to the
	/// creator's three events and starts the behaviour loop.
	/// </summary>
	public void Initialize(Hermes creator, int copyIndex, int currentNumCopies, Vector3 startPos)
	{
		myCopyIndex = copyIndex;
		this.currentNumCopies = currentNumCopies;
		
		myCreator = creator;
		
		myCreator.OnMirrorImageAttack += MyCreatorAttacking;
		myCreator.OnMirrorImageMove   += CalculateMovementTarget;
		myCreator.OnMirrorImageNumUpdated += UpdateCurrentNumCopies;
		
		this.startPos = startPos;
		
		StartCoroutine("HermesMirrorImageBehaviour");
	}
	
	/// <summary>
	/// Unsubscribing keeps the creator's events from reaching a dead clone.
	/// </summary>
	protected override void TodayIDied(Actor actorToDie)
	{
		if(myCreator != null)
		{
			myCreator.OnMirrorImageAttack -= MyCreatorAttacking;
			myCreator.OnMirrorImageMove   -= CalculateMovementTarget;
			myCreator.OnMirrorImageNumUpdated -= UpdateCurrentNumCopies;
		}
		
		base.TodayIDied(actorToDie);
	}
	
	IEnumerator HermesMirrorImageBehaviour()
	{		
		while(GetCurrentState() != unitStates.dying)
		{
			if(currentHermesState == HermesStates.moving)
			{
				MoveTowardsTarget();
				
				// Same XZ arrival threshold as Hermes; clearing the target makes the next tick's
				// MoveTowardsTarget stop the clone and switch it to idle.
				if(Util.DistanceXZ(transform.position, movementTarget) < collider.bounds.extents.x / 2 + 1)
				{
					rigidbody.velocity = new Vector3(0, 0, 0);
					movementTarget = Constants.NULL_VECTOR;
				}
			}
			
			//Keep track of elapsed time
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	void UpdateCurrentNumCopies(int newNumberOfCopies)
	{
	}
	
	/// <summary>
	/// MirrorImage calls this after shuffling; it also enters moving so the loop starts steering.
	/// </summary>
	public void SetMovementTarget(Vector3 newMovementTarget)
	{
		movementTarget 	   = newMovementTarget;
		currentHermesState = HermesStates.moving;
	}
	
	/// <summary>
	/// Offsets the creator's angle by this clone's share of the circle: with 4 in total, slot 2
	/// adds 360/4*2 = 180 degrees. Only the target changes; the clone walks there only while
	/// moving.
	/// </summary>
	public void CalculateMovementTarget(float angle)
	{
		angle += 360 / currentNumCopies * myCopyIndex;
		
		movementTarget  = this.startPos + new Vector3(
			Mathf.Cos(angle * Mathf.Deg2Rad),
			0,
			Mathf.Sin(angle * Mathf.Deg2Rad)) * MAX_DISTANCE_FROM_START;
	}
		
	/// <summary>
	/// On the first tick with a target it unfreezes Y, enters running and starts the travel effect;
	/// with no target it stops, and on its first such tick returns to idle, refreezes Y and removes
	/// the effect.
	/// </summary>
	void MoveTowardsTarget()
	{
		if(movementTarget != Constants.NULL_VECTOR)
		{
			if(GetCurrentState() != unitStates.running)
			{
				rigidbody.constraints = 
					RigidbodyConstraints.FreezeRotationX | 
					RigidbodyConstraints.FreezeRotationZ;
				
				SetState(unitStates.running);
				
				Singleton<EffectsManager>.Instance.PlayEffect(
					out movementFX,
					Singleton<GameManager>.Instance.prefabs.fxs.diosDesplazamiento, 
					this.gameObject, 
					0f, 
					true
				);
			}
			
			Vector3 direction = movementTarget - gameObject.transform.position;
			
			rigidbody.velocity = direction.normalized * maxVelocity * speedMultiplier;
		}
		else
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
			
			if(GetCurrentState() != unitStates.idle)
			{
				SetState(unitStates.idle);
				rigidbody.constraints = 
					RigidbodyConstraints.FreezeRotationX | 
					RigidbodyConstraints.FreezeRotationZ | 
					RigidbodyConstraints.FreezePositionY;
				
				if(movementFX != null)
				{
					Destroy(movementFX.gameObject);
				}
			}
		}
	}
	
//////////////////////////////////
	
	void MyCreatorAttacking()
	{
		// Pushes the projectile state and parks the loop in specialAttacking so it stops steering.
		SetState(unitStates.idle);
		PushState(unitStates.specialAttackingTwo);
		
		currentHermesState = HermesStates.specialAttacking;
	}
	
	/// <summary>
	/// Only index 1 acts: one projectile, back to idle, travel effect removed, then moving again so
	/// a pending target is resumed.
	/// </summary>
	public override void SpecialAttack(int index)
	{
		if(index == 1)
		{
			FireProjectiles();
			
			SetState(unitStates.idle);
			
			if(movementFX != null)
			{
				Destroy(movementFX.gameObject);
			}
			
			currentHermesState = HermesStates.moving;
		}
	}
	
	/// <summary>
	/// Same spawn as Hermes's: one projectile four thirds of the half height above the clone,
	/// ignoring the clone's collider.
	/// </summary>
	void FireProjectiles()
	{
		GameObject go 					= (GameObject)Instantiate(Singleton<GameManager>.Instance.prefabs.projectiles.hermesProjectile);
		HermesProjectile fireballAttack = go.GetComponent<HermesProjectile>();
		
		fireballAttack.Initialize(true);
		
		Physics.IgnoreCollision(this.gameObject.collider, go.collider);
		
		go.transform.position = new Vector3(
			transform.position.x, 
			transform.position.y + gameObject.collider.bounds.extents.y * 4 / 3, 
			transform.position.z
		);
		
	}
}
