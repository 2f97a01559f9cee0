/*
 * Drives a flying enemy through a repeating cycle of wandering, chasing, diving and climbing back
 * up. Start places it at FLIGHT_ALTITUDE and launches HarpyBehavior, which ticks every 0.3–0.5 s
 * and only acts during the action phase. The private currentState is kept separate from the shared
 * unit state, which the loop drives through SetState and PushState. A dive ends only when
 * OnCollisionEnter sees contact with ground or scenery, which switches to attacking and sets the
 * wait before takeoff. AttackTarget damages every unstealthed mobster or leader inside the attack
 * radius.
 */
using UnityEngine;
using System.Collections;

public class Harpy : Enemy 
{
	private const float FIND_NEW_WANDER_TARGET_TIME_MIN	= 2.0f;
	private const float FIND_NEW_WANDER_TARGET_TIME_MAX	= 8.0f;
	private const float MAX_WANDER_RADIUS 				= 0.75f;
	private const float MIN_WANDER_RADIUS 				= 0.25f;
	private const float CHANCE_STILL 					= 0.6f;
	
	private const float FLIGHT_ALTITUDE 				= 2.5f;
	private const float DISTANCE_FOR_DIVE 				= 0.75f;
	private const float DIVE_SPEED_MODIFIER 			= 2.5f;
	private const float AFTER_ATTACK_WAIT_TIME_MIN 		= 2f;
	private const float AFTER_ATTACK_WAIT_TIME_MAX 		= 4f;
	
	public GameObject bullseyePrefab;
	private GameObject bullseyeInstance;
	
	/// <summary>
	/// Sum of the random waits between ticks, used as this unit's clock for every timer; it
	/// advances even outside the action phase.
	/// </summary>
	private float elapsedTime = 0.0f;
	private HarpyStates currentState;
	
	private Vector3 wanderingTarget;
	/// <summary>
	/// Starts at 0, so the first wandering tick in the action phase picks a target.
	/// </summary>
	private float nextWanderTargetTime;
	
	/// <summary>
	/// Value of elapsedTime after which the harpy takes off after an impact; it is set in
	/// OnCollisionEnter.
	/// </summary>
	private float afterAttackWaitTime;
	
	private IDestructible targetMobster;
			
	void Start ()
	{
		this.unitStates.dying.Initialize(1);
		// The list must exist before FindAreaAttackTargets clears and refills it.
		this.areaAttackTargets = new System.Collections.Generic.List<IDestructible>();
		
		// Set up correct transform position
		transform.position = new Vector3(transform.position.x, FLIGHT_ALTITUDE, transform.position.z);
		
		StartCoroutine(HarpyBehavior());
	}	
	
	IEnumerator HarpyBehavior()
	{
		// The loop and all behaviour stop once the unit state becomes dying.
		while(this.GetCurrentState() != this.unitStates.dying)
		{
			if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
			{
				if(currentState == HarpyStates.wandering)
				{
					MoveTowardsWanderingTarget();
					
					if(this.elapsedTime > this.nextWanderTargetTime)
					{
						// Example: at elapsedTime 3.0 with a roll of 5.0, the next target is
						// picked once elapsedTime passes 8.0.
						this.nextWanderTargetTime = this.elapsedTime + Random.Range(FIND_NEW_WANDER_TARGET_TIME_MIN, FIND_NEW_WANDER_TARGET_TIME_MAX);
						this.wanderingTarget = FindWanderTarget();
						// NULL_VECTOR means hover in place for this period, so the sprite is not
						// turned.
						if(this.wanderingTarget != Constants.NULL_VECTOR)
						{
							Util.SetSpriteOrientation(myActor, this.wanderingTarget - this.transform.position);
						}
					}
					
					// The search runs on every wandering tick, so a mobster entering threatRadius
					// ends wandering at once.
					targetMobster = this.FindTarget();
					if(targetMobster != null)
					{
						currentState = HarpyStates.movingToTarget;
					}
				}
				else if(currentState == HarpyStates.movingToTarget)
				{
					if(targetMobster != null && !targetMobster.isDestroyed())
					{	
						FlyTowardsTarget();
					
						// The ground point straight below the harpy is compared with the target's
						// position; within 0.75 the dive begins.
						Ray rayToGround = new Ray(this.transform.position, Vector3.up * -1.0f);
						RaycastHit[] allhits = Physics.RaycastAll(rayToGround, 99.0f, Singleton<GameManager>.Instance.groundLayer);
					
						if(allhits.Length > 0 && Vector3.Distance(allhits[0].point, targetMobster.GetPos()) < DISTANCE_FOR_DIVE)
						{
							currentState = HarpyStates.diving;
							PushState(this.unitStates.running);
							
							Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_vocal", gameObject);
							
							// The marker goes on the ground under the harpy, lifted 0.015 and
							// shifted 0.2 along x; it is destroyed on impact in OnCollisionEnter.
							this.bullseyeInstance = Instantiate(bullseyePrefab) as GameObject;
							this.bullseyeInstance.transform.position = GlobalStuff.GetGroundPos(this.transform.position) + Vector3.up * 0.015f + Vector3.right * 0.2f;
							
							// Clears the chase velocity; the diving branch sets the downward
							// velocity from the next tick on.
							this.rigidbody.velocity = Vector3.zero;
						}
					}
					else
					{
						currentState = HarpyStates.wandering;
					}
				}
				else if(currentState == HarpyStates.diving)
				{
					// Example: at speed 10 the harpy falls at 2.5 units per second; only
					// OnCollisionEnter can leave this state.
					rigidbody.velocity = (-Vector3.up * FLIGHT_ALTITUDE) * (this.GetSpeed() / 10.0f);
				}
				else if(currentState == HarpyStates.attacking)
				{
					// afterAttackWaitTime lies 2–4 s of elapsedTime after the impact.
					if(elapsedTime > afterAttackWaitTime)
					{	
						Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_takeoff", gameObject);
						
						currentState = HarpyStates.goingUp;
						PushState(this.unitStates.idle);					
					}
				}
				else if(currentState == HarpyStates.goingUp)
				{
					// Example: at speed 10 it climbs 1 unit per second; any overshoot is clamped
					// back to FLIGHT_ALTITUDE before wandering resumes.
					this.rigidbody.velocity = Vector3.up * (this.GetSpeed() / 10.0f);					
					if(this.transform.position.y >= FLIGHT_ALTITUDE)
					{
						this.transform.position = new Vector3(transform.position.x, FLIGHT_ALTITUDE, transform.position.z);
						this.rigidbody.velocity = Vector3.zero;
						
						currentState = HarpyStates.wandering;
					}
				}
			}
			
			float waitTime = Random.Range(0.3f, 0.5f);				// After this wait, we want to move again to a new target
																	// or stay still
			elapsedTime += waitTime;
			
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	/// <summary>
	/// Chases on the horizontal plane only, at speed/10 whatever the distance, so the altitude is
	/// kept while closing in.
	/// </summary>
	private void FlyTowardsTarget()
	{
		if(this.targetMobster != null && !this.targetMobster.isDestroyed())
		{		
			Vector3 dir = this.targetMobster.GetGameObject().transform.position - this.gameObject.transform.position;
			dir = new Vector3(dir.x, 0f, dir.z);				// Eliminate Y-axis from calculations
			
			rigidbody.velocity = dir.normalized * (this.GetSpeed() / 10.0f);
		}
	}
	
	/// <summary>
	/// Hovers once within 0.2 of the target or when there is none; in both cases the unit state
	/// ends up idle.
	/// </summary>
	private void MoveTowardsWanderingTarget()
	{		
		if(this.wanderingTarget != Constants.NULL_VECTOR && Vector3.Distance(transform.position, this.wanderingTarget) > 0.2f)
		{	
			Vector3 dir = this.wanderingTarget - this.gameObject.transform.position;
			dir = new Vector3(dir.x, 0f, dir.z);				// Eliminate Y-axis from calculations
			
			rigidbody.velocity = dir.normalized * (this.GetSpeed() / 10.0f);
		}
		else
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
		}
		
		if(this.GetCurrentState() != this.unitStates.idle)
		{
			this.SetState(this.unitStates.idle);
		}
	}
	
	/// <summary>
	/// With 60% chance it returns NULL_VECTOR to hover; otherwise x and z each move 0.25–0.75 in a
	/// random direction and the point is snapped to the ground. Example: from (1, 2.5, 1), rolls of
	/// −0.5 and +0.3 give (0.5, ground, 1.3).
	/// </summary>
	private Vector3 FindWanderTarget()
	{
		if(Random.Range(0.0f, 1.0f) < CHANCE_STILL)
		{
			if(this.GetCurrentState() == this.unitStates.running)
			{
				this.SetState(this.unitStates.idle);
			}
			
			this.wanderingTarget = Constants.NULL_VECTOR;
		}
		else
		{	
			if(this.GetCurrentState() == this.unitStates.idle)
			{
				this.SetState(this.unitStates.running);
			}
			
			Vector3 tempPos = this.gameObject.transform.position;
		
			//Check valid target pos
			if(Random.Range(0.0f, 1.0f) > 0.5f)
			{
				tempPos.x += Random.Range(-MAX_WANDER_RADIUS, -MIN_WANDER_RADIUS);
			}
			else
			{
				tempPos.x += Random.Range(MIN_WANDER_RADIUS, MAX_WANDER_RADIUS);
			}
					
			if(Random.Range(0.0f, 1.0f) > 0.5f)
			{
				tempPos.z += Random.Range(-MAX_WANDER_RADIUS, -MIN_WANDER_RADIUS);
			}
			else
			{
				tempPos.z += Random.Range(MIN_WANDER_RADIUS, MAX_WANDER_RADIUS);
			}		
			tempPos = GlobalStuff.GetGroundPos(tempPos);
			
			this.wanderingTarget = tempPos;		
			Vector3 pointTowards = this.wanderingTarget - this.transform.position;				
			Util.SetSpriteOrientation(myActor, pointTowards);
		}
		
		return this.wanderingTarget;
	}
	
	/// <summary>
	/// The list is rebuilt on each call; while blinded nothing is added, so it stays empty.
	/// </summary>
	public override void FindAreaAttackTargets(float range)
	{
		this.areaAttackTargets.Clear();
		Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, range);
		
		foreach(Collider collider in collidersInradius)
		{
			if(collider.gameObject.tag == Constants.TAG_MOBSTER || collider.gameObject.tag == Constants.TAG_LEADER)
			{
				Unit unit = collider.gameObject.GetComponent<Unit>();
				if(unit.IsStealthModeActive() == false && isBlinded == false)
				{
					this.areaAttackTargets.Add(unit);
				}
			}
		}
	}
	
	public override void AttackTarget()
	{
		this.FindAreaAttackTargets(this.GetAttackRadius());
		
		foreach(IDestructible unit in this.areaAttackTargets)
		{		
			// Damage is computed separately for each struck unit.
			float damage = this.CalcDamage();
			unit.TakeDamage(this, damage, false);
		}
		
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_attack", gameObject);
		Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.enemigoGolpeaArea, gameObject);
		Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
	}	
	
	protected override void PlayDeathSound()
	{
		Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_death", gameObject);
	}
	
	/// <summary>
	/// Only a diving harpy reacts, so contacts while wandering, chasing or climbing are ignored.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag == Constants.TAG_GROUND || 
		   other.gameObject.tag == Constants.TAG_BUILDING ||
		   other.gameObject.tag == Constants.TAG_INVISIBLE_WALL || 
		   other.gameObject.tag == Constants.TAG_PROP)
		{
			if(currentState == HarpyStates.diving)
			{	
				PushState(this.unitStates.attacking);
				this.afterAttackWaitTime = elapsedTime + Random.Range(AFTER_ATTACK_WAIT_TIME_MIN, AFTER_ATTACK_WAIT_TIME_MAX);
				currentState = HarpyStates.attacking;
				
				if(other.gameObject.tag == Constants.TAG_PROP)
				{
					Prop myProp = other.gameObject.GetComponent<Prop>();
					// A prop hit by the dive takes five times the normal damage.
					myProp.TakeDamage(this, this.CalcDamage()*5, false);
				}

				Destroy(bullseyeInstance);
			}
		}
	}
	
	/// <summary>
	/// Returns the closest unstealthed mobster or leader within threatRadius, or null when there is
	/// none or while blinded.
	/// </summary>
	public override IDestructible FindTarget() 
	{
		System.Collections.ArrayList targetsInRange = new System.Collections.ArrayList();
		
		Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
		
		//Check all hitted colliders
		foreach(Collider collider in collidersInradius)
		{			
			if(collider.gameObject.tag == Constants.TAG_LEADER || collider.gameObject.tag == Constants.TAG_MOBSTER)
			{
				Unit unit = collider.gameObject.GetComponent<Unit>();
				if(unit.IsStealthModeActive() == false && isBlinded == false)
				{
					targetsInRange.Add(collider.gameObject);
				}
			}
		}
		
		//Check for Closest
		if(targetsInRange.Count > 0)
		{
			// Sorting by distance from this harpy puts the closest at index 0.
			targetsInRange.Sort(new gameObjectDistanceComparer(this.transform.position));
			return ((GameObject)targetsInRange[0]).GetComponent<Unit>();
		}
			
		return null;		
	}
		
	/// <summary>
	/// States cycle wandering, movingToTarget, diving, attacking, goingUp and back to wandering;
	/// movingToTarget falls back to wandering if the target is lost.
	/// </summary>
	private enum HarpyStates
	{
		wandering = 0,
		movingToTarget,
		diving,
		attacking,
		goingUp
	}
}
