/*
 * Artemis is a boss driven by the ArtemisBehaviour coroutine, a state machine over ArtemisStates
 * that ticks every 0.3–0.5 s. On each decision point ChooseNextAction first places trap waves tied
 * to health thresholds, and otherwise randomly casts vines, fires arrows, moves or stays idle. It
 * sets currentArtemisState and pushes the matching unit state. SpecialAttack and AttackTarget hook
 * AnimationFinished to the animation-completed event; that handler reports completion and chooses
 * again, which is how the attack states are left. Taking hits raises speedMultiplier, which
 * shortens idle pauses and speeds up movement. Collisions briefly make a kinematic Leader pushable
 * and destroy props.
 */
using System;
using UnityEngine;
using System.Collections;

public class Artemis : Boss{
	/// <summary>
	/// Distance of the two outer arrows from the centre arrow.
	/// </summary>
	private const float arrowAttackRadius = 1.5f;
	/// <summary>
	/// Y used for the arrow spawn points; X and Z come from the mob's chasee position.
	/// </summary>
	private const float arrowAltitude = 6.5f;
	private const float arrowAttackWaitTime = 0.5f; //the actual attack occurs the frame after this
	/// <summary>
	/// speedMultiplier once health falls below 66%.
	/// </summary>
	private const float FAST_MODE_SPEED_MULTIPLIER = 1.5f;
	/// <summary>
	/// speedMultiplier once health falls below 33%.
	/// </summary>
	private const float SUPER_FAST_MODE_SPEED_MULTIPLIER = 3.0f;
	private const float MOVE_MAX_WAIT_TIME = 3.0f;
	private const float IDLE_MIN_TIME = 0.5f;
	private const float IDLE_MAX_TIME = 1.5f;
	private const float INITIAL_WAIT_TIME = 0.0f;
	/// <summary>
	/// Half-width of the square around startPos used for trap spots, and the maximum distance from
	/// startPos allowed in MoveAwayFromMob.
	/// </summary>
	private const float MAX_DISTANCE_FROM_START = 7.0f;
	private const float MIN_MOVEMENT_DISTANCE = 3.0f;
	private const float MIN_DISTANCE_BETWEEN_TRAPS = 1.0f;
	/// <summary>
	/// A new trap must be at least this far from the mob's chasee position.
	/// </summary>
	private const float MIN_DISTANCE_FROM_TRAP_AND_MOB = 3.0f;
	/// <summary>
	/// Distance from Artemis, in her local space, of each candidate move point in MoveAwayFromMob.
	/// </summary>
	private const float MOVE_FROM_MOB_RADIUS = 8.0f;
	public GameObject arrowPrefab;
	public GameObject trapPrefab;

	private float maxVelocity = 3.0f;
	/// <summary>
	/// Force applied each tick while moving; the resulting speed is capped by maxVelocity ×
	/// speedMultiplier.
	/// </summary>
	private float chaseSpeed = 15000f;
	private float speedMultiplier = 1.0f;
	
	/// <summary>
	/// Indexed by currentTrapWave, which stops at 4, so the last entry is the ceiling.
	/// </summary>
	private int[] TRAPS_PER_WAVE = {4, 6, 9, 12, 12};
	/// <summary>
	/// Also indexed by currentTrapWave, so vine attacks grow as trap waves are placed.
	/// </summary>
	private int[] VINES_PER_WAVE = {2, 4, 6, 6, 6};
	
	/// <summary>
	/// Stored so AnimationFinished can report which special attack ended.
	/// </summary>
	private int currentSpecialAttackIndex = -1;
	
	/// <summary>
	/// Constants.NULL_VECTOR here means there is no destination.
	/// </summary>
	private Vector3 movementTarget;
	private ParticleSystem movementFX;
	
	private bool fastMode;
	private bool superFastMode;
	
	private ArtemisStates currentArtemisState;
	
	/// <summary>
	/// Recorded in Start; trap placement and movement are bounded relative to this point.
	/// </summary>
	private Vector3 startPos;
	/// <summary>
	/// Advanced by the loop's random waits, so it counts behaviour ticks' time rather than real
	/// frame time.
	/// </summary>
	private float elapsedTime;
	/// <summary>
	/// A negative value means no idle deadline is set yet.
	/// </summary>
	private float idleTime = -1.0f;
	private int currentTrapWave;
	
	// Use this for initialization
	void Start () {
		SetBasicStats(UnitTypes.Artemis);
		unitStates.specialAttacking = gameObject.AddComponent<SpecialAttacking>();
		// SpecialAttack treats index 0 as traps and 1 as arrows, matching ChooseNextAction pushing
		// specialAttacking for traps and specialAttackingTwo for arrows.
		unitStates.specialAttacking.Initialize(0);
		unitStates.specialAttackingTwo = gameObject.AddComponent<SpecialAttacking>();
		unitStates.specialAttackingTwo.Initialize(1);
		unitStates.dying.Initialize(2);
		
		// TheyHitMe switches speed modes as health drops.
		OnBeingHit += TheyHitMe;
		
		startPos = transform.position;
		
		// Ignore collisions with Leader and Boss
		Physics.IgnoreCollision(gameObject.collider, Singleton<GameManager>.Instance.GetTargetController().collider, true);
	}
	
	public override void Activate(bool playEffect) {
		// playEffect is ignored; the behaviour loop runs until the dying state is reached.
		StartCoroutine("ArtemisBehaviour");
	}
	
	protected override void TodayIDied(Actor actorToDie) {
		//play die effect
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.ApolloMuere, gameObject, 0, false);
		base.TodayIDied(actorToDie);
	}
	
	private IEnumerator ArtemisBehaviour() {
		while(GetCurrentState() != unitStates.dying){
			if(currentArtemisState == ArtemisStates.start)  {
				// With INITIAL_WAIT_TIME at 0 this passes on the first tick.
				if(elapsedTime >= INITIAL_WAIT_TIME) {
					currentArtemisState = ArtemisStates.idle;
				}
			} else if(currentArtemisState == ArtemisStates.idle) {
				// On entering idle, velocity is zeroed and all movement frozen so physics cannot
				// push her while waiting.
				if(GetCurrentState() != unitStates.idle) {
					rigidbody.velocity = new Vector3(0, 0, 0);
					rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
											RigidbodyConstraints.FreezePositionX |
											RigidbodyConstraints.FreezePositionY |
											RigidbodyConstraints.FreezePositionZ;
					SetState(unitStates.idle);
					if (movementFX != null) {
						GameObject.Destroy(movementFX.gameObject);
					}
				}
				
				if(idleTime < 0) {
					// Example: a roll of 1.2 s in super-fast mode (×3) adds 0.4 s; because ticks
					// last 0.3–0.5 s, idle lasts at least one tick.
					idleTime = elapsedTime + UnityEngine.Random.Range(IDLE_MIN_TIME, IDLE_MAX_TIME) / speedMultiplier;
				}
				
				if(elapsedTime >= idleTime) {
					// Clears the deadline so the next idle period rolls a fresh one.
					idleTime = -1;
					ChooseNextAction();
				}
			} else if(currentArtemisState == ArtemisStates.moving) {
				MoveTowardsTarget();
				
				// Arrival test on the XZ plane: within her collider's X half-width plus 1 unit of
				// the target.
				if(Util.DistanceXZ(transform.position, movementTarget) < collider.bounds.extents.x + 1.0f) {
					rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
					// Clearing the target makes MoveTowardsTarget damp her to a stop if it runs
					// again.
					movementTarget = Constants.NULL_VECTOR;
					
					ChooseNextAction();
				}
			} else if(currentArtemisState == ArtemisStates.firingArrows) {
				// Attack states only drop the movement effect here; the state is left when
				// AnimationFinished calls ChooseNextAction.
				if (movementFX != null) {
					GameObject.Destroy(movementFX.gameObject);
				}
			} else if(currentArtemisState == ArtemisStates.placingVines) {
				if (movementFX != null) {
					GameObject.Destroy(movementFX.gameObject);
				}
			} else if(currentArtemisState == ArtemisStates.placingTraps) {
				if (movementFX != null) {
					GameObject.Destroy(movementFX.gameObject);
				}
			}
			
			// The same random wait is added to elapsedTime, keeping idle deadlines on the loop's
			// clock.
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	/// <summary>
	/// Pushes toward movementTarget when one is set, switching from idle to running on the first
	/// push; otherwise damps velocity by 10% per call until it falls below 0.1, then returns to
	/// idle and freezes position.
	/// </summary>
	private void MoveTowardsTarget() {
		if(movementTarget != Constants.NULL_VECTOR) {
			if(GetCurrentState() == unitStates.idle) {
				// Frees X and Z movement but keeps rotation and height locked while running.
				rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
										RigidbodyConstraints.FreezePositionY;
				SetState(unitStates.running);
				Singleton<EffectsManager>.Instance.PlayEffect(out movementFX, Singleton<GameManager>.Instance.prefabs.fxs.diosDesplazamiento, gameObject, 0, true);
			}
			
			Vector3 direction = movementTarget - gameObject.transform.position;
			rigidbody.AddForce(direction.normalized * chaseSpeed * speedMultiplier);
			
			// limit max speed
			if (rigidbody.velocity.magnitude > maxVelocity * speedMultiplier) {
				rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity * speedMultiplier;
			}
		} else {
			rigidbody.velocity *= 0.9f;
			
			if(rigidbody.velocity.magnitude < 0.1 && GetCurrentState() == unitStates.running) {
				rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
										RigidbodyConstraints.FreezePositionX |
										RigidbodyConstraints.FreezePositionY |
										RigidbodyConstraints.FreezePositionZ;
				SetState(unitStates.idle);
				if (movementFX != null) {
					GameObject.Destroy(movementFX.gameObject);
				}
			}
		}
		}
		
		/// <summary>
		/// Index 0 places traps at once; index 1 fires arrows after a delay; any other index does
		/// nothing.
		/// </summary>
		public override void SpecialAttack(int index){
		currentSpecialAttackIndex = index;
		if(currentSpecialAttackIndex == 0){
			PlacingTraps();
			Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_taunt_tail", gameObject);
			// Subscribed per attack; AnimationFinished removes itself, so each animation reports
			// completion once.
			animationManager.OnAnimationCompleted += AnimationFinished;
		}else if(currentSpecialAttackIndex == 1){
			// Aims at the mob's chasee position on the ground plane, at arrow altitude.
			Vector3 targetCenter = new Vector3(Singleton<GameManager>.Instance.GetMob().GetChaseePos().x, arrowAltitude, Singleton<GameManager>.Instance.GetMob().GetChaseePos().z);
			StartCoroutine(FireArrows(targetCenter));
			animationManager.OnAnimationCompleted += AnimationFinished;
		}
	}
	
	private void AnimationFinished(){
		animationManager.OnAnimationCompleted -= AnimationFinished;
		// Reports completion before choosing again so the pushed attack state is resolved first.
		mySpecialAttackFinished(currentSpecialAttackIndex);
		ChooseNextAction();
	}
	
	private IEnumerator FireArrows(Vector3 targetPos){
		yield return new WaitForSeconds(arrowAttackWaitTime);
		
		Vector3 arrowOnePosition = targetPos;
		float angle, radius, x, z;
		// The offsets (x, z) and (−x, −z) have the same length, so the three arrows lie on a line
		// through the centre at equal spacing and a random heading.
		angle = UnityEngine.Random.Range(0.0f, 360.0f);
		radius = arrowAttackRadius;
		x = radius * Mathf.Cos(angle);
		z = radius * Mathf.Sin(angle);
		Vector3 arrowTwoPosition = arrowOnePosition + new Vector3(x, 0.0f, z);
		Vector3 arrowThreePosition = arrowOnePosition - new Vector3(x, 0.0f, z);
		
		GameObject arrowOne = Instantiate (arrowPrefab, arrowThreePosition, arrowPrefab.transform.rotation) as GameObject;
		GameObject arrowTwo = Instantiate (arrowPrefab, arrowOnePosition, arrowPrefab.transform.rotation) as GameObject;
		GameObject arrowThree = Instantiate (arrowPrefab, arrowTwoPosition, arrowPrefab.transform.rotation) as GameObject;
		
		// Keeps the arrows from colliding with Artemis herself.
		Physics.IgnoreCollision(gameObject.collider, arrowOne.collider, true);
		Physics.IgnoreCollision(gameObject.collider, arrowTwo.collider, true);
		Physics.IgnoreCollision(gameObject.collider, arrowThree.collider, true);
	}
	
	/// <summary>
	/// Places TRAPS_PER_WAVE[currentTrapWave] traps by rejection sampling, trying up to 500 random
	/// spots per trap, then advances the wave.
	/// </summary>
	private void PlacingTraps(){
		ArrayList newTrapArray = new ArrayList();
		for(int i = 0; i < TRAPS_PER_WAVE[currentTrapWave]; i++){
			bool newTrapPositionIsValid = true;
			int safeCount = 0;
			do{
				newTrapPositionIsValid = true;
				// Candidate spot inside a square of ±7 units around startPos on the ground plane.
				Vector3 newTrapPos = startPos + new Vector3(UnityEngine.Random.Range(-MAX_DISTANCE_FROM_START, MAX_DISTANCE_FROM_START), 0.0f, UnityEngine.Random.Range(-MAX_DISTANCE_FROM_START, MAX_DISTANCE_FROM_START));
				
				//make sure it's not too close to the mob
				if(Vector3.Distance(newTrapPos, Singleton<GameManager>.Instance.GetMob().GetChaseePos()) < MIN_DISTANCE_FROM_TRAP_AND_MOB)
					newTrapPositionIsValid = false;
				
				//make sure it's not too close to another trap
				foreach(GameObject trap in newTrapArray){
					// Spacing is only checked against traps placed in this call.
					if(Vector3.Distance(newTrapPos, trap.transform.position) < MIN_DISTANCE_BETWEEN_TRAPS)
						newTrapPositionIsValid = false;
				}
				
				if(newTrapPositionIsValid)
					newTrapArray.Add(Instantiate(trapPrefab, newTrapPos, trapPrefab.transform.rotation));
				
				safeCount++;
			}while(!newTrapPositionIsValid && safeCount < 500);
			// Reaching the 500th attempt logs a message; a trap that found no valid spot by then
			// is left out.
			if(safeCount > 499){
				Debug.Log ("SafE count");
			}
		}
		
		// The wave index stops at the last entry, so later waves reuse 12 traps and 6 vines.
		if(currentTrapWave < TRAPS_PER_WAVE.Length - 1)
			currentTrapWave++;
		
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.artemisAtacaEspecial, gameObject, 0, false);
	}
	
	/// <summary>
	/// Shuffles the mob's actors, then spawns a vine cage at the first N of them.
	/// </summary>
	public override void AttackTarget() {
		//turn random chasees into vine cages
		
		Actor[] chasees = Singleton<GameManager>.Instance.GetMob().GetAllActors();
		// Swaps each element from the end with one at a random lower index; the integer
		// Random.Range excludes its upper bound.
		for (int i = chasees.Length - 1; i > 0; i--) {
			int n = UnityEngine.Random.Range(0, i);
			Actor temp = chasees[n];
			chasees[n] = chasees[i];
			chasees[i] = temp;
		}
		
		// N is the vine count for the current wave, capped by the number of actors; example: wave
		// 2 with 4 actors gives 4 cages.
		for(int i = 0; i < VINES_PER_WAVE[currentTrapWave] && i < chasees.Length; i++)	{
			Instantiate(Singleton<GameManager>.Instance.prefabs.projectiles.artemisVineCage, chasees[i].transform.position, Quaternion.identity);
		}
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_taunt_head", gameObject);
		animationManager.OnAnimationCompleted += AnimationFinished;
	}
	
	private void ChooseNextAction() {
		float chance = UnityEngine.Random.Range(0.0f, 1.0f);
		// Trap waves take priority at 100%, 75%, 50% and 25% health, one per wave index; full
		// health already passes the first check, so the first decision places wave 0. After wave 3
		// the index is 4 and only random actions follow.
		if(GetCurrentHealthRatio() <= 1.0f && currentTrapWave == 0) {
			currentArtemisState = ArtemisStates.placingTraps;
			PushState(unitStates.specialAttacking);
		} else if(GetCurrentHealthRatio() <= 0.75f && currentTrapWave == 1) {
			currentArtemisState = ArtemisStates.placingTraps;
			PushState(unitStates.specialAttacking);
		} else if(GetCurrentHealthRatio() <= 0.50f && currentTrapWave == 2) {
			currentArtemisState = ArtemisStates.placingTraps;
			PushState(unitStates.specialAttacking);
		} else if(GetCurrentHealthRatio() <= 0.25f && currentTrapWave == 3) {
			currentArtemisState = ArtemisStates.placingTraps;
			PushState(unitStates.specialAttacking);
		}else if(chance < 0.10f) {
			currentArtemisState = ArtemisStates.placingVines;
			PushState(unitStates.attacking);
		} else if(chance < 0.33f) {
			currentArtemisState = ArtemisStates.firingArrows;
			PushState(unitStates.specialAttackingTwo);
		} else if(chance < 0.66f) {
			// Sets movementTarget; the loop then steers toward it in the moving state.
			MoveAwayFromMob();
			
			if(GetCurrentState() != unitStates.running) {
				PushState(unitStates.running);
				Singleton<EffectsManager>.Instance.PlayEffect(out movementFX, Singleton<GameManager>.Instance.prefabs.fxs.diosDesplazamiento, gameObject, 0, true);
			}
			
			// Unfreezes X and Z so forces can move her.
			rigidbody.constraints = 	RigidbodyConstraints.FreezeRotation |
										RigidbodyConstraints.FreezePositionY;
			
			currentArtemisState = ArtemisStates.moving;
		} else {
			currentArtemisState = ArtemisStates.idle;
		}
	}
	
	/// <summary>
	/// Picks a random spot in the ±7 square around startPos at least MIN_MOVEMENT_DISTANCE from her
	/// current position, giving up after 500 tries and keeping the last candidate.
	/// </summary>
	private void ChooseMovePos() {
		int safeCount = 0;
		Vector3 movePos = startPos;
		
		do {
			movePos = startPos + new Vector3(UnityEngine.Random.Range(-MAX_DISTANCE_FROM_START, MAX_DISTANCE_FROM_START), 0.0f, UnityEngine.Random.Range(-MAX_DISTANCE_FROM_START, MAX_DISTANCE_FROM_START));
			safeCount++;
		} while(Vector3.Distance(movePos, transform.position) < MIN_MOVEMENT_DISTANCE && safeCount < 500);
		if(safeCount > 499){
			Debug.Log("SafE count Move");
		}
		
		movementTarget = movePos;
	}
	
	private void MoveAwayFromMob(){
		Vector3 safeMovementPos;
		int countSafe = 0;
		do{
			// The integer overload gives whole degrees from 0 to 359.
			float r_distance = UnityEngine.Random.Range(0, 360);
			Vector3 position = new Vector3(Mathf.Cos(r_distance * Mathf.Deg2Rad), 0, Mathf.Sin(r_distance * Mathf.Deg2Rad));
			// TransformPoint applies her rotation, scale and position, so the point is 8 local
			// units away in the chosen direction.
			safeMovementPos = transform.TransformPoint(position * MOVE_FROM_MOB_RADIUS);
			countSafe++;
			
		}while(Vector3.Distance(startPos, safeMovementPos) > MAX_DISTANCE_FROM_START && countSafe < 500);
		if(countSafe > 499){
			Debug.Log("SafE count Move from mob");
		}
		movementTarget = safeMovementPos;
	}
	
	/// <summary>
	/// Each mode is applied once, guarded by its flag; the super-fast check comes second, so below
	/// 33% the multiplier ends at 3.
	/// </summary>
	private void TheyHitMe(Unit myUnit){
		if(myUnit.GetCurrentHealthRatio() < 0.66f && !fastMode) {
			fastMode = true;
			speedMultiplier = FAST_MODE_SPEED_MULTIPLIER;
		}
		
		if(myUnit.GetCurrentHealthRatio() < 0.33f && !superFastMode) {
			superFastMode = true;
			speedMultiplier = SUPER_FAST_MODE_SPEED_MULTIPLIER;
		}
	}
	
	/// <summary>
	/// A kinematic Leader is made pushable for half a second; anything tagged Prop takes 9999
	/// damage.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(collision.collider.gameObject.tag == "Leader" &&
		collision.collider.gameObject.rigidbody.isKinematic) {
			StartCoroutine(TemporalDekinematizatio(collision.collider.gameObject));
		} else if(collision.collider.gameObject.tag == "Prop"){
			((IDestructible)collision.collider.gameObject.GetComponent(typeof(IDestructible))).TakeDamage(myActor.unit, 9999);
		}
	}
	
	/// <summary>
	/// Re-triggers while contact lasts, but only while the Leader is still kinematic, so no second
	/// coroutine starts until the first restores it.
	/// </summary>
	void OnCollisionStay(Collision collision) {
		if(collision.collider.gameObject.tag == "Leader" &&
			collision.collider.gameObject.rigidbody.isKinematic) {
			StartCoroutine(TemporalDekinematizatio(collision.collider.gameObject));
		}
	}
	
	/// <summary>
	/// Saves the target's constraints, lets it move in X and Z without kinematics for 0.5 s, then
	/// restores both.
	/// </summary>
	private IEnumerator TemporalDekinematizatio(GameObject target) {
		RigidbodyConstraints initialContraints = target.rigidbody.constraints;
		target.rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
																		RigidbodyConstraints.FreezePositionY;
		target.rigidbody.isKinematic = false;
		yield return new WaitForSeconds(0.5f);
		target.rigidbody.isKinematic = true;
		target.rigidbody.constraints = initialContraints;
	}
}
