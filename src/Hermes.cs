/*
 * Drives a boss that roams a circle around its spawn point, stomps on crowds, throws projectiles
 * and splits into mirror-image clones. A coroutine started by Activate ticks every 0.3 to 0.5
 * seconds. It plays out the idle and moving modes itself and parks in a do-nothing mode while
 * melee or special attacks run through the unit state machine. AttackFinished or
 * ChooseSpecialAttack then picks again. ChooseNextAction makes each pick from a random roll,
 * switches tables when many enemies are near, and caps the streak of any one action. Clones
 * spawned by MirrorImage are steered through three events, and their deaths come back through
 * CopyDestroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class Hermes : Boss
{
	/// <summary>
	/// Hermes's own behaviour mode, tracked apart from the unit state machine; inactive matches no
	/// branch of HermesBehaviour, so the loop does nothing while a special attack is being set up.
	/// </summary>
	enum HermesStates
	{	
		idle,
		moving,
		meleeAttacking,
		specialAttacking,
		inactive
	};
	
    /////////
    // Data
    private const float MAX_DISTANCE_FROM_START 		= 7f;
    private const float MOVE_FROM_MOB_RADIUS 			= 8f;
    private const float HEALTH_THRESHOLD_FOR_MORE_COPIES= 0.5f;
    /// <summary>
    /// Idle lasts a random span in this range, divided by speedMultiplier.
    /// </summary>
    private const float IDLE_MIN_TIME 					= 0.5f;
    private const float IDLE_MAX_TIME 					= 1.5f;
	private const float BASE_FIREBALL_FORCE				= 1500f;
	
	private const float PUSH_FORCE						= 125f;
	private const float PUSH_FORCE_Y					= 400f;    

	/// <summary>
	/// Ten or more non-stealthed Mobster or Leader units within attack radius plus one switch
	/// ChooseNextAction to its melee-or-move table.
	/// </summary>
	private const int MIN_ENEMY_COUNT_FOR_AREA_ATTACK	= 10;
	
	/// <summary>
	/// Longest streak of each action ChooseNextAction allows; picking any action resets the other
	/// counters, so a capped action becomes available again once something else is chosen.
	/// </summary>
	private const int MAX_CONSECUTIVE_IDLE				= 2;
	private const int MAX_CONSECUTIVE_MOVE				= 3;
	private const int MAX_CONSECUTIVE_PROJECTILES		= 4;
	private const int MAX_CONSECUTIVE_MELEE				= 4;
	
    /////////
    // Internal Data
    Vector3			startPos;
	/// <summary>
	/// Constants.NULL_VECTOR means no target, which MoveTowardsTarget turns into a stop and a
	/// switch to idle.
	/// </summary>
	Vector3 		movementTarget;
	
	/// <summary>
	/// Counts Hermes plus living clones, so 1 means no clones; ChooseNextAction only casts the
	/// clone spell at 1.
	/// </summary>
	int 			currentNumCopies 			= 1;
	
	HermesStates	currentHermesState;
	/// <summary>
	/// Last index given to ChooseSpecialAttack, -1 until one runs.
	/// </summary>
	int				currentSpecialAttackIndex	= -1;
	
	/// <summary>
	/// Value of elapsedTime at which idling ends; -1 means no deadline has been drawn, and setting
	/// it back to -1 makes the next idle tick draw a fresh one.
	/// </summary>
	float			idleTime 					= -1;
	float 			maxVelocity 				= 5.0f;
	float			speedMultiplier 			= 1;
	
	int				consecutiveIdleCount;
	int				consecutiveMoveCount;
	int				consecutiveProjectilesCount;
	int				consecutiveMeleeCount;
	
	private ParticleSystem movementFX;
	
	/// <summary>
	/// Sum of the coroutine's random waits rather than clock time, so idle deadlines are checked
	/// only in 0.3 to 0.5 second steps.
	/// </summary>
	float			elapsedTime					= 0;
	
	/// <summary>
	/// Raised when Hermes starts the projectile attack, with the angle from ChooseMovementTarget,
	/// and with the new count from CopyDestroyed; each clone subscribes in its Initialize.
	/// </summary>
	public MirrorImageAttackEvent 				OnMirrorImageAttack;
	public MirrorImageMoveEvent 				OnMirrorImageMove;
	public MirrorImageImageNumUpdatedEvent 		OnMirrorImageNumUpdated;
	
	/// <summary>
	/// Spawned by MirrorImage, which reads a HermesMirrorImage component and a collider from each
	/// instance.
	/// </summary>
	public GameObject mirrorImagePrefab;
	
	//Initialize values
    void Start()
    {	
		SetBasicStats(UnitTypes.Hermes, false);
		
		areaAttackTargets = new List<IDestructible>();
		
		//Special attacks (Fireball and Mirror)
		unitStates.specialAttacking	   		= gameObject.AddComponent<SpecialAttacking>();
		// Index 0 goes with specialAttacking, used for the clone spell, and index 1 with
		// specialAttackingTwo, used for projectiles, matching the two branches of
		// ChooseSpecialAttack.
		unitStates.specialAttacking.Initialize(0);
		unitStates.specialAttackingTwo 		= gameObject.AddComponent<SpecialAttacking>();
		unitStates.specialAttackingTwo.Initialize(1);
		
		unitStates.dying.Initialize(2);
		
		// Centre of every movement target: Hermes and its clones always aim for points
		// MAX_DISTANCE_FROM_START (7) away from here on the XZ plane.
		startPos							= transform.position;
		
		Physics.IgnoreCollision(gameObject.collider, Singleton<GameManager>.Instance.GetTargetController().collider, true);
	}
	
	/// <summary>
	/// Only starts the behaviour loop by name; after its 3-second wait Hermes begins in idle, the
	/// enum's default.
	/// </summary>
	public override void Activate(bool playEffect)
	{		
		StartCoroutine("HermesBehaviour");
	}
	
	/// <summary>
	/// Plays the death effect on Hermes before the base death handling runs.
	/// </summary>
	protected override void TodayIDied(Actor actorToDie)
	{
		Singleton<EffectsManager>.Instance.PlayEffect(
			Singleton<GameManager>.Instance.prefabs.fxs.ApolloMuere, 
			this.gameObject, 
			0f, 
			false
		);
		
		base.TodayIDied(actorToDie);
	}
	
	IEnumerator HermesBehaviour()
	{		
		yield return new WaitForSeconds(3.0f);
		
		// Each pass is one tick; the loop ends once the unit state machine reaches dying.
		while(GetCurrentState() != unitStates.dying)
		{
			if(currentHermesState == HermesStates.idle)
			{
				// Entering idle happens once: stop, lock height by freezing Y, and remove the
				// travel effect left from moving.
				if(GetCurrentState() != unitStates.idle)
				{
					SetState(unitStates.idle);
					rigidbody.velocity = new Vector3(0, 0, 0);
					rigidbody.constraints = 
						RigidbodyConstraints.FreezeRotationX | 
						RigidbodyConstraints.FreezeRotationZ | 
						RigidbodyConstraints.FreezePositionY;
					
					if(movementFX != null)
					{
						Destroy(movementFX.gameObject);
					}
				}
				
				// Example: elapsedTime 10, roll 1.0 and speedMultiplier 1 give idleTime 11, so the
				// first tick at or past 11 ends the idle.
				if(idleTime < 0)
				{
					idleTime = elapsedTime + UnityEngine.Random.Range(IDLE_MIN_TIME, IDLE_MAX_TIME) / 
						speedMultiplier;
				}
				
				if(elapsedTime >= idleTime)
				{
					idleTime = -1;
					ChooseNextAction();
				}
			}
			else if(currentHermesState == HermesStates.moving)
			{
				// Entering movement unfreezes Y and starts the travel effect, kept in movementFX
				// so arrival or idle can destroy it.
				if(GetCurrentState() != unitStates.running)
				{
					SetState(unitStates.running);
					rigidbody.constraints = 
						RigidbodyConstraints.FreezeRotationX | 
						RigidbodyConstraints.FreezeRotationZ;
					
					Singleton<EffectsManager>.Instance.PlayEffect(
						out movementFX,
						Singleton<GameManager>.Instance.prefabs.fxs.diosDesplazamiento, 
						this.gameObject, 
						0f, 
						true
					);
				}
				
				//Move!!
				MoveTowardsTarget();
				
				// Arrival is an XZ distance below half the collider's x extent plus one; an extent
				// of 2 gives a threshold of 2, and height is ignored.
				if(Util.DistanceXZ(transform.position, movementTarget) < collider.bounds.extents.x / 2 + 1)
				{
					rigidbody.velocity = new Vector3(0, 0, 0);
					movementTarget = Constants.NULL_VECTOR;
					
					if(movementFX != null)
					{
						Destroy(movementFX.gameObject);
					}
					
					//We get to the target, go back to idle state
					SetState(unitStates.idle);
					rigidbody.constraints = 
						RigidbodyConstraints.FreezeRotationX | 
						RigidbodyConstraints.FreezeRotationZ | 
						RigidbodyConstraints.FreezePositionY;
					
					// Arrival picks the next action at once instead of waiting for an idle tick.
					ChooseNextAction();
				}
			}
			//Melee attack is all controlled through the attack state machine.
			else if(currentHermesState == HermesStates.specialAttacking)
			{
				//Do nothing
			}
			else if(currentHermesState == HermesStates.meleeAttacking)
			{
				//Do nothing
			}
			
			//Keep track of elapsed time
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			// elapsedTime advances by exactly the time the coroutine sleeps, keeping it in step
			// with idle deadlines.
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	/// <summary>
	/// Steers straight at movementTarget at maxVelocity times speedMultiplier, recomputed every
	/// tick; with no target it stops and flips Hermes to idle.
	/// </summary>
	void MoveTowardsTarget()
	{
		if(movementTarget != Constants.NULL_VECTOR)
		{
			Vector3 direction = movementTarget - gameObject.transform.position;
			
			rigidbody.velocity = direction.normalized * maxVelocity * speedMultiplier;
		}
		else
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
			
			currentHermesState = HermesStates.idle;			
		}
	}
	
	/// <summary>
	/// Rolls a number in [0,1] and re-rolls for as long as the picked action has hit its streak
	/// cap.
	/// </summary>
	void ChooseNextAction()
	{		
		bool keepSearching = false;
		
		do 
		{
			keepSearching = false;
			
			float behaviourChoice = UnityEngine.Random.Range(0f, 1f);
			
			// The crowd check uses attack radius plus one, the same reach AttackTarget uses.
			FindAreaAttackTargets(GetAttackRadius() + 1);
			
			if(areaAttackTargets.Count >= MIN_ENEMY_COUNT_FOR_AREA_ATTACK)
			{
				// Crowded table: below 0.5 melee, otherwise move.
				if(behaviourChoice < 0.5f)
				{
					if(consecutiveMeleeCount < MAX_CONSECUTIVE_MELEE)
					{
						StartMeleeAttack();
						consecutiveIdleCount = 0;
						consecutiveMoveCount = 0;
						consecutiveProjectilesCount = 0;
						consecutiveMeleeCount++;
					}
					else
					{
						keepSearching = true;
					}
				}
				else
				{
					if(consecutiveMoveCount < MAX_CONSECUTIVE_MOVE)
					{
						ChooseMovementTarget();
						
						currentHermesState = HermesStates.moving;

						consecutiveIdleCount = 0;
						consecutiveMoveCount++;
						consecutiveProjectilesCount = 0;
						consecutiveMeleeCount = 0;
					}
					else
					{
						keepSearching = true;
					}
				}
			}
			else
			{
				// Open table: below 0.1 with no clones alive casts clones; otherwise below 0.5
				// fires projectiles, below 0.7 moves, else idles. With clones alive, rolls under
				// 0.1 fall through to projectiles.
				if(behaviourChoice < 0.1f && currentNumCopies == 1)
				{				
					currentHermesState = HermesStates.specialAttacking;
					SetState(unitStates.idle);
					SetState(unitStates.specialAttacking);
					
					consecutiveIdleCount = 0;
					consecutiveMoveCount = 0;
					consecutiveProjectilesCount = 0;
					consecutiveMeleeCount = 0;
				}
				else if(behaviourChoice < 0.5f)
				{
					if(consecutiveProjectilesCount < MAX_CONSECUTIVE_PROJECTILES)
					{
						currentHermesState = HermesStates.specialAttacking;
						SetState(unitStates.idle);
						SetState(unitStates.specialAttackingTwo);
						
						consecutiveIdleCount = 0;
						consecutiveMoveCount = 0;
						consecutiveProjectilesCount++;
						consecutiveMeleeCount = 0;
						
						// Subscribed clones push their own projectile state at the same moment.
						if(OnMirrorImageAttack != null)
						{
							OnMirrorImageAttack();
						}
					}
					else
					{
						keepSearching = true;
					}
				}
				else if(behaviourChoice < 0.7f)
				{
					if(consecutiveMoveCount < MAX_CONSECUTIVE_MOVE)
					{
						ChooseMovementTarget();
						
						currentHermesState = HermesStates.moving;
						
						consecutiveIdleCount = 0;
						consecutiveMoveCount++;
						consecutiveProjectilesCount = 0;
						consecutiveMeleeCount = 0;
					}
					else
					{
						keepSearching = true;
					}
				}
				else
				{
					if(consecutiveIdleCount < MAX_CONSECUTIVE_IDLE)
					{
						currentHermesState = HermesStates.idle;		
						// Clearing the deadline makes the idle branch draw a new duration.
						idleTime = -1;
						
						consecutiveIdleCount++;
						consecutiveMoveCount = 0;
						consecutiveProjectilesCount = 0;
						consecutiveMeleeCount = 0;
					}
					else
					{
						keepSearching = true;
					}
				}
			}
		} while(keepSearching);
	}
	
	/// <summary>
	/// Random.Range with two ints gives a whole-degree angle from 0 to 359; the target lies 7 units
	/// from startPos that way, and subscribed clones receive the same angle to offset by their
	/// slot.
	/// </summary>
	void ChooseMovementTarget()
	{		
		//Choose next position:
		float angle = UnityEngine.Random.Range(0, 360);
		
		movementTarget = startPos + new Vector3(
			Mathf.Cos(angle * Mathf.Deg2Rad),
			0,
			Mathf.Sin(angle * Mathf.Deg2Rad)) * MAX_DISTANCE_FROM_START;
		
		if(OnMirrorImageMove != null)
		{
			OnMirrorImageMove(angle);
		}
	}
	
	/// <summary>
	/// Subscribed to each clone's OnDeath in MirrorImage; lowers the count and broadcasts it, and
	/// at 1 the clone spell can be cast again.
	/// </summary>
	void CopyDestroyed(Actor destroyedCopy)
	{
		currentNumCopies--;
		
		if(OnMirrorImageNumUpdated != null)
		{
			OnMirrorImageNumUpdated(currentNumCopies);
		}
	}	
	
//////////////////////////////
	
    public override void AttackTarget()
    {
		// Stomp: camera shake and effect, then a fresh gather of targets within attack radius plus
		// one.
		Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
		
		Singleton<EffectsManager>.Instance.PlayEffect(
			Singleton<GameManager>.Instance.prefabs.fxs.ApolloPisoton,
			gameObject, 
			0, 
			false
		);
		
		FindAreaAttackTargets(GetAttackRadius() + 1);
			
		foreach(IDestructible destructible in areaAttackTargets)
		{
			GameObject obj = destructible.GetGameObject();
			Actor actor = obj.GetComponent<Actor>();
			
			// Defending units take nothing. Leaders take double damage at once; others are thrown
			// and take normal damage only on landing, in TargetHitGround.
			if(actor.unit.GetCurrentState() != actor.unit.unitStates.defending)
			{
				if(obj.tag == "Leader")
				{
					float dmg = CalcDamage() * 2f;
					
					actor.unit.TakeDamage(this, dmg, false);
				}
				else
				{
					// Push direction runs from Hermes to the target, height difference included,
					// normalized and scaled by PUSH_FORCE, plus a separate upward PUSH_FORCE_Y.
					Vector3 dir   = obj.transform.position;
					Vector3 force = new Vector3(
						(dir - transform.position).x, 
						(dir - transform.position).y, 
						(dir - transform.position).z
					);
					
					if(actor != null) 
					{
						if(!actor.unit.isDestroyed())
						{
							actor.flockingBehaviour.isActive = false;
							obj.rigidbody.AddForce((force.normalized) * PUSH_FORCE);
							obj.rigidbody.AddForce(Vector3.up * PUSH_FORCE_Y);
							obj.rigidbody.drag = 2.0f;
							
							// Pairs with the unsubscribe in TargetHitGround, so each throw is
							// handled on its first landing only.
							actor.unit.OnGroundHit += TargetHitGround;
							actor.unit.SetState(actor.unit.unitStates.flyingAway);
						}
					}
				}
			}
		}
    }

	/// <summary>
	/// Rebuilds areaAttackTargets from every collider in the sphere tagged Mobster or Leader whose
	/// unit is not in stealth mode.
	/// </summary>
	public override void FindAreaAttackTargets(float range)
	{
		areaAttackTargets.Clear();
		
		Collider[] stuffHit = Physics.OverlapSphere(gameObject.transform.position, range);
		
		foreach(Collider sth in stuffHit)
		{
			if(sth.gameObject.tag == "Mobster" || sth.gameObject.tag == "Leader")
			{
				Unit unit = sth.gameObject.GetComponent<Unit>();
				
				if(!unit.IsStealthModeActive())
				{
					areaAttackTargets.Add(unit);
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the list with the given targets, skipping the sphere search.
	/// </summary>
	public override void SetTargetsForAreaAttack(IDestructible[] targets)
	{
		areaAttackTargets.Clear();
		areaAttackTargets.AddRange(targets);
	}
	
	/// <summary>
	/// Undoes the throw: unsubscribe, restore running, flocking and drag 0.1, reapply speed-based
	/// drag, then apply the stomp damage if the unit survived.
	/// </summary>
	private void TargetHitGround(Actor targetActor)
	{
        if(targetActor != null)
		{
			targetActor.unit.OnGroundHit -= TargetHitGround;
			
			if(!targetActor.unit.isDestroyed())
			{
				targetActor.unit.SetState(targetActor.unit.unitStates.running);
				targetActor.flockingBehaviour.isActive = true;
				targetActor.gameObject.rigidbody.drag = 0.1f;
				targetActor.unit.SetDragFromSpeed();
				
				float dmg = CalcDamage();
				targetActor.unit.TakeDamage(this, dmg, false);
			}
		}
	}
	
	/// <summary>
	/// Does nothing if already attacking. Otherwise enters meleeAttacking, where the behaviour loop
	/// waits, pushes the attacking state, and leaves AttackFinished to pick the next action.
	/// </summary>
	void StartMeleeAttack()
	{
		if(this.GetCurrentState() != this.unitStates.attacking)
		{
			currentHermesState = HermesStates.meleeAttacking;

			SetState(unitStates.idle);
			PushState(unitStates.attacking);

			OnAttackFinished += AttackFinished;
		}
	}
	
	/// <summary>
	/// Unsubscribes first, so one StartMeleeAttack leads to one pick.
	/// </summary>
	void AttackFinished()
	{
		OnAttackFinished -= AttackFinished;
		
		ChooseNextAction();
	}
	
    /// <summary>
    /// Setting inactive first stops HermesBehaviour from moving or choosing while the coroutine
    /// below runs.
    /// </summary>
    public override void SpecialAttack(int index)
    {
		//Need to baby sit control of the AI here to prevent the boss from moving around while
		//special attacking
		currentHermesState = HermesStates.inactive;

		StartCoroutine(ChooseSpecialAttack(index));
	}
	
	IEnumerator ChooseSpecialAttack(int index)
	{
		currentSpecialAttackIndex = index;
		
		// ChooseMovementTarget runs after MirrorImage, so its random target replaces the one
		// MirrorImage gave Hermes, and clones recompute theirs from the same angle through
		// OnMirrorImageMove.
		if(currentSpecialAttackIndex == 0)
		{
			MirrorImage();
			
			ChooseMovementTarget();
			
			currentHermesState = HermesStates.moving;
			
			Debug.Log("Action: Move");
			consecutiveIdleCount = 0;
			consecutiveMoveCount++;
			consecutiveProjectilesCount = 0;
			consecutiveMeleeCount = 0;
		}
		else if(currentSpecialAttackIndex == 1)
		{
			// Fires once, waits one frame, then picks the next action.
			FireProjectiles();
			
			yield return null;
			ChooseNextAction();
		}
	}
	
	/// <summary>
	/// Spawns clones, spreads them and Hermes over evenly spaced circle targets, then shuffles
	/// which start position and target each one gets.
	/// </summary>
	void MirrorImage()
	{
		int currNumInfo = 0;
		
		if(GetCurrentHealthRatio() > 0.75f)
		{
			currNumInfo = 2;
		}
		else if (GetCurrentHealthRatio() > 0.5f)
		{
			currNumInfo = 3;
		}
		else
		{
			currNumInfo = 4;
		}
		
		//Testing out random number info. Going to leave this here for now just so it's easier
		//for the designers to adjust
		currNumInfo = UnityEngine.Random.Range(2, 5);
				
		// Random.Range with ints excludes 5, so there are 2 to 4 clones; the count includes
		// Hermes, so 3 clones give 4, and clones get it to space their own targets.
		currentNumCopies = 1 + currNumInfo;
		
		float   angle 			= UnityEngine.Random.Range(0, 360);
		
		List<Vector3> movementTargets = new List<Vector3>();
		
		List<Vector3> myStartingPositions = new List<Vector3>();
		
		List<HermesMirrorImage> mirrorImages = new List<HermesMirrorImage>();
		
		for(int i = 0; i < currNumInfo; i++)
		{
			GameObject go 			 = Instantiate(mirrorImagePrefab) as GameObject;
			HermesMirrorImage himg 	 = go.GetComponent<HermesMirrorImage>();
			
			//Make each clone not collide with each other so there is less chance of their movement getting stuck
			Physics.IgnoreCollision(go.collider, collider);
			
			for(int j = 0; j < i; j++)
			{
				Physics.IgnoreCollision(go.collider, mirrorImages[j].collider);
			}
			
			//Add it to the list so we can judge
			mirrorImages.Add(himg);
			
			// Each clone's death reaches CopyDestroyed.
			himg.OnDeath += CopyDestroyed;
			
			// Clones start one collider width or depth to Hermes's left, right, front and back, in
			// that order, which covers the most clones possible, four.
			if(i == 0)
			{
				//Left
				myStartingPositions.Add(transform.position + new Vector3(-collider.bounds.size.x, 0f, 0f));
			}
			else if(i == 1)
			{
				//Right
				myStartingPositions.Add(transform.position + new Vector3(collider.bounds.size.x, 0f, 0f));
			}
			else if(i == 2)
			{
				//Forward
				myStartingPositions.Add(transform.position + new Vector3(0f, 0f, collider.bounds.size.z));
			}
			else if(i == 3)
			{
				//Back
				myStartingPositions.Add(transform.position + new Vector3(0f, 0f, -collider.bounds.size.z));
			}
			
			// The n clones and Hermes take n+1 evenly spaced slots past the random angle; with 3
			// clones the step is 90, so from 10 they get 100, 190, 280 and Hermes 370.
			angle += 360 / (currNumInfo + 1);
			
			Vector3 circlePos = new Vector3(
				Mathf.Cos(angle * Mathf.Deg2Rad),
				0,
				Mathf.Sin(angle * Mathf.Deg2Rad));
			
			movementTargets.Add(startPos + circlePos * MAX_DISTANCE_FROM_START);
			
			// Clone slots run 1 to n, leaving 0 to Hermes, so CalculateMovementTarget reproduces
			// the same spacing.
			himg.Initialize(this, i + 1, currentNumCopies, startPos);
		}
		
		// Hermes's own start and target go last, making both lists n+1 long.
		myStartingPositions.Add(transform.position);
		
		angle += 360 / (currNumInfo + 1);
		
		movementTargets.Add(startPos + new Vector3(
			Mathf.Cos(angle * Mathf.Deg2Rad),
			0,
			Mathf.Sin(angle * Mathf.Deg2Rad)) * MAX_DISTANCE_FROM_START);
	
		//This is supper lazy. Randomize the list a bunch of times to make sure we get
		//enough randomness
		for(int i = movementTargets.Count - 1; i > 0; i--)
		{
			// Each step swaps entry i with an entry drawn from below i, in both lists at once, so
			// each start stays paired with its target.
			int index = UnityEngine.Random.Range(0, i);
			Vector3 target = movementTargets[index];
			movementTargets[index] = movementTargets[i];
			movementTargets[i] = target;
			
			//Do same for starting positions so we can find a movement target assigned to a starting
			//position
			Vector3 pos = myStartingPositions[index];
			myStartingPositions[index] = myStartingPositions[i];
			myStartingPositions[i]	   = pos;
		}
		
		//Initialize clones last since they update their collition layers
		for(int i = 0; i < currNumInfo; i++)
		{
			// Entries 0 to n-1 go to the clones and entry n to Hermes, who is moved to whichever
			// start position ended up there.
			mirrorImages[i].SetMovementTarget(movementTargets[i]);
			mirrorImages[i].transform.position = myStartingPositions[i];
		}

		movementTarget = movementTargets[currNumInfo];
		transform.position = myStartingPositions[currNumInfo];
	}
	
	/// <summary>
	/// One projectile spawns above Hermes at four thirds of the collider's half height, so an
	/// extent of 1.5 puts it 2 units up, and it ignores Hermes's collider.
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
