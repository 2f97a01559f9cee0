using UnityEngine;
using System.Collections;

/// <summary>
/// Wanders until first seen on screen. After that it throws rocks at mobsters within threatRadius
/// and walks up to bystanders to eat them, leaving remains behind.
/// </summary>
public class Lamnia : Enemy 
{	
	// Defines for wandering.
	private const float FIND_NEW_WANDER_TARGET_TIME_MIN	= 2.0f;
	private const float FIND_NEW_WANDER_TARGET_TIME_MAX	= 8.0f;
	private const float MAX_WANDER_RADIUS 				= 0.75f;
	private const float MIN_WANDER_RADIUS				= 0.25f;
	private const float CHANCE_STILL 					= 0.6f;	
	
	// Defines for special attack one
	private const float SPECIAL_ATTACK_ONE_TIME_MIN		= 2f;
	private const float SPECIAL_ATTACK_ONE_TIME_MAX		= 3f;
	private const float PROJECTILE_FORCE				= 30f;
	private const float PROJECTILE_FORCE_Y				= 90f;
	
	// Defines for special attack two
	private const float SPECIAL_ATTACK_TWO_TIME_MIN		= 5f;
	private const float SPECIAL_ATTACK_TWO_TIME_MAX		= 10f;
	
	public GameObject[] remainPrefabs;					// Skeleton for now
	private IDestructible pedestrianTarget;
	private IDestructible mobsterTarget;
	private Vector3 wanderingTarget;
	private float elapsedTime;
	
	private float nextWanderTargetTime;					// Time to find a new wander target
	private float nextSpecialAttackTwoTime;
	private float nextSpecialAttackOneTime;				
	private VisibilityNotifier myVisibilityNotifier;
	private bool stalkingPedestrians = false;			// Starts stalking pedestrians once it becomes visible
	private int currentSpecialAttackIndex;
	private Vector3 pedestrianTargetPosition;
	
	private LamniaStates currentState = LamniaStates.wandering;
	
	void Start ()
	{
		// Special Attack 1 - The rock
		this.unitStates.specialAttacking = this.gameObject.AddComponent<SpecialAttacking>();
		this.unitStates.specialAttacking.Initialize(0);
		
		// Special Attack 2 - The eat 
		this.unitStates.specialAttackingTwo = this.gameObject.AddComponent<SpecialAttacking>();
		this.unitStates.specialAttackingTwo.Initialize(1);
		
		this.myVisibilityNotifier = this.myActor.sprite.gameObject.AddComponent<VisibilityNotifier>();
		this.myVisibilityNotifier.OnVisibilityChanged += this.VisibilityChanged;
		
		StartCoroutine(LamniaBehavior());
	}
	
	void VisibilityChanged(bool state)
	{		
		// One-way latch. Becoming invisible again never stops the stalking.
		if(!stalkingPedestrians && state)
		{
			stalkingPedestrians = true;
		}
	}
	
	public override IDestructible FindTarget() 
	{
		System.Collections.ArrayList targetsInRange = new System.Collections.ArrayList();
		
		Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
		
		//Check all hitted colliders
		foreach(Collider collider in collidersInradius)
		{			
			if(collider.gameObject.tag == Constants.TAG_PEDESTRIAN)
			{
				Unit p = collider.gameObject.GetComponent<Unit>();
				
				// Only pedestrians whose class is defined, is not LargeAnimal and comes before
				// HeroUnitCount in UnitTypes (no enemy) can be eaten.
				if(p.unitClass != UnitTypes.Undefined && p.unitClass != UnitTypes.LargeAnimal && p.unitClass < UnitTypes.HeroUnitCount)
				{
					targetsInRange.Add(p.gameObject);
				}
			}
		}
		
		//Check for Closest
		if(targetsInRange.Count > 0)
		{
			targetsInRange.Sort(new gameObjectDistanceComparer(this.transform.position));
			return ((GameObject)targetsInRange[0]).GetComponent<Unit>();
		}
		
		return null;		
	}
	
	IEnumerator LamniaBehavior()
	{
		while(this.GetCurrentState() != this.unitStates.dying)
		{
			if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
			{
				// Nothing runs while a prop attack is active or before the creature has been seen.
				if(this.GetCurrentState()!= this.unitStates.attacking && stalkingPedestrians)
				{
					// First search for mobsters so that we can throw a rock at them
					mobsterTarget = null;
					Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
					foreach(Collider collider in collidersInradius)
					{
						// When several mobsters are in range, the last collider returned wins, not
						// the closest.
						if(collider.gameObject.tag == Constants.TAG_MOBSTER)
						{
							mobsterTarget = collider.gameObject.GetComponent<Unit>();
						}
					}
					
					// We have found a mobster, throw the rock at him!
					if(mobsterTarget != null && (this.elapsedTime > this.nextSpecialAttackOneTime))
					{
						if(currentState != LamniaStates.specialAttacking)
						{
							// Never starts a second special attack while either one is still
							// playing.
							if(this.GetCurrentState() != this.unitStates.specialAttacking &&
							   this.GetCurrentState() != this.unitStates.specialAttackingTwo)
							{
								this.SetTarget(mobsterTarget);
								this.PushState(this.unitStates.specialAttacking);
								currentState = LamniaStates.specialAttacking;
							}
						}
					}
					else
					{
						if(currentState == LamniaStates.wandering)
						{
							// Wander around - If we´re not still :D
							MoveTowardsWanderingTarget();
							
							if(this.elapsedTime > this.nextWanderTargetTime)
							{
								this.nextWanderTargetTime = this.elapsedTime + Random.Range(FIND_NEW_WANDER_TARGET_TIME_MIN, FIND_NEW_WANDER_TARGET_TIME_MAX);
								this.wanderingTarget = FindWanderTarget();
								
								if(this.wanderingTarget != Constants.NULL_VECTOR)
								{
									Util.SetSpriteOrientation(myActor, this.wanderingTarget - this.transform.position);
								}
							}
							
							// Looks for bystanders only once the eat cooldown has passed, so it
							// does not chase one it cannot eat yet.
							if(this.elapsedTime > this.nextSpecialAttackTwoTime)
							{
								this.pedestrianTarget = this.FindTarget();
								if(this.pedestrianTarget != null)
								{
									currentState = LamniaStates.movingToTarget;
								}
							}
						}
						else if(currentState == LamniaStates.movingToTarget)
						{
							// Move towards our pedestrian target
							MoveTowardsTarget();
							
							if(this.pedestrianTarget != null && pedestrianTarget.GetGameObject().tag == Constants.TAG_PEDESTRIAN && !pedestrianTarget.isDestroyed())
							{
								// Measures from the edge of its own collider to the target's
								// pivot, so a large body can reach further.
								float distanceToTarget = Vector3.Distance(collider.ClosestPointOnBounds(this.pedestrianTarget.GetGameObject().transform.position), this.pedestrianTarget.GetGameObject().transform.position);					
								if(distanceToTarget <= this.attackRadius)
								{
									if(currentState != LamniaStates.specialAttacking)
									{									
										if(this.GetCurrentState() != this.unitStates.specialAttacking &&
										   this.GetCurrentState() != this.unitStates.specialAttackingTwo)
										{										
											this.SetTarget(pedestrianTarget);
											this.PushState(this.unitStates.specialAttackingTwo);
											currentState = LamniaStates.specialAttacking;
										}
									}
								}
							}
							else
							{
								currentState = LamniaStates.wandering;
							}
						}
					}
				}
			}
			
			float waitTime = Random.Range(0.3f, 0.5f);				// After this wait, we want to move again to a new target
																	// or stay still
			elapsedTime += waitTime;
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	private void MoveTowardsTarget()
	{
		if(this.pedestrianTarget != null && !this.pedestrianTarget.isDestroyed())
		{				
			if(this.GetCurrentState() != this.unitStates.running)
			{
				this.SetState(this.unitStates.running);
			}
			
			Vector3 dir = this.pedestrianTarget.GetGameObject().transform.position - this.gameObject.transform.position;
			// Dividing by SPECIAL_ATTACK_TWO_TIME_MAX ties walking speed to that cooldown bound.
			// With 10, a speed of 5 gives 0.5 units/s. The direction keeps its Y component.
			rigidbody.velocity = dir.normalized * (this.GetSpeed()/SPECIAL_ATTACK_TWO_TIME_MAX);
		}
		else
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
			
			if(this.GetCurrentState() != this.unitStates.idle)
			{
				this.SetState(this.unitStates.idle);
			}
		}
		
	}
	
	private void MoveTowardsWanderingTarget()
	{		
		if(this.wanderingTarget != Constants.NULL_VECTOR && Vector3.Distance(transform.position, this.wanderingTarget) > 0.2f)				// forgiveness away from dest
		{
			if(this.GetCurrentState() != this.unitStates.running)
			{
				this.SetState(this.unitStates.running);
			}
			
			Vector3 dir = this.wanderingTarget - this.gameObject.transform.position;
			rigidbody.velocity = dir.normalized * (this.GetSpeed()/SPECIAL_ATTACK_TWO_TIME_MAX);						// Wander slow. 
		}
		else
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
			
			if(this.GetCurrentState() != this.unitStates.idle)
			{
				this.SetState(this.unitStates.idle);
			}
		}
	}
	
	/// <summary>
	/// Bumping into a prop starts a normal attack on it, which pauses the behaviour loop until that
	/// state ends.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{
		if(collision.collider.gameObject.tag == Constants.TAG_PROP)
		{
			if(this.GetCurrentState() != this.unitStates.attacking)
			{
				this.SetTarget(collision.gameObject.GetComponent<Prop>());
				this.PushState(this.unitStates.attacking);
			}
		}
	}
	
	private Vector3 FindWanderTarget()
	{
		// 60% of the time it stands still and returns NULL_VECTOR. Otherwise x and z each move
		// 0.25 to 0.75 in a random direction.
		if(Random.Range(0.0f, 1.0f) < CHANCE_STILL)
		{
			if(this.GetCurrentState() != this.unitStates.idle)
			{
				this.SetState(this.unitStates.idle);
			}
			
			this.wanderingTarget = Constants.NULL_VECTOR;
		}
		else
		{
			
			if(this.GetCurrentState() != this.unitStates.running)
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
		}
		
		return this.wanderingTarget;
	}
	
	
	public override void SpecialAttack(int index)
	{
		// Any of our two special attacks, they fire when the animation fires these events
		// but before that the sprite has pointed towards the target. of course the target or
		// we could have moved in the meantime.
		// For the eating attack we store the position of the target
		
		currentSpecialAttackIndex = index;
		
		// Register to get called when the current animation finish
		// If we are eating, it must last more than the animation itself
		// so we throw everything when the animation is finished
		myActor.unit.animationManager.OnAnimationCompleted += this.AnimationFinished;
		
		if(currentSpecialAttackIndex == 0)
		{
			ThrowRock();
		}
		else if(currentSpecialAttackIndex == 1)
		{
			// The position is read before Destroy, because the remains are spawned there only
			// after the animation ends.
			pedestrianTargetPosition = pedestrianTarget.GetGameObject().transform.position;				// Remains are placed where the pedestrian was
			
			Destroy(pedestrianTarget.GetGameObject());	
		}
	}
	
	void AnimationFinished()
	{
		// This function is called when the animation has ended that was playing by our special attack
		this.myActor.unit.animationManager.OnAnimationCompleted -= this.AnimationFinished;
		
		if(currentSpecialAttackIndex == 0)
		{
			this.nextSpecialAttackOneTime = this.elapsedTime + Random.Range(SPECIAL_ATTACK_ONE_TIME_MIN, SPECIAL_ATTACK_ONE_TIME_MAX);
			currentState = LamniaStates.wandering;
		}
		else if(currentSpecialAttackIndex == 1)
		{
			// If we eat a pedestrian, remains in the position of the eaten pedestrian
			this.nextSpecialAttackTwoTime = this.elapsedTime + Random.Range(SPECIAL_ATTACK_TWO_TIME_MIN, SPECIAL_ATTACK_TWO_TIME_MAX);
			
			// The integer Random.Range excludes its upper bound, so any entry can be chosen. An
			// empty array would throw.
			GameObject remains = (GameObject)Instantiate(remainPrefabs[Random.Range(0, remainPrefabs.Length)]);
			remains.transform.position = pedestrianTargetPosition;
			
			// Pops only if the eat state is still on top, so no other state is removed by mistake.
			if(this.GetCurrentState() == this.unitStates.specialAttackingTwo)
			{
				this.PopState();
			}
		}
			
		currentState = LamniaStates.wandering;
	}
	
	
	private void ThrowRock()
	{
		GameObject rock = (GameObject)Instantiate(Singleton<GameManager>.Instance.prefabs.projectiles.plagueRock);
		
		Physics.IgnoreCollision(gameObject.collider, rock.collider);
		// The rock spawns above the pivot at 5/3 of the collider half-height.
		rock.transform.position = new Vector3(transform.position.x, transform.position.y + gameObject.collider.bounds.extents.y * (5f/3f), transform.position.z);
		
		// myTarget is the mobster set through SetTarget when the throw began.
		Vector3 targetPos = myTarget.GetGameObject().transform.position;		
		Vector3 dir = new Vector3 ((targetPos - rock.transform.position).x, (targetPos - rock.transform.position).y, (targetPos - rock.transform.position).z);
		// The push is not normalized, so distant targets are thrown harder. A target 4 units away
		// gets 120 along the line plus the fixed 90 upward lob.
		rock.rigidbody.AddForce(dir * PROJECTILE_FORCE);
		rock.rigidbody.AddForce(Vector3.up * PROJECTILE_FORCE_Y);
		
		rock.rigidbody.AddTorque(new Vector3(1, 1, 0) * PROJECTILE_FORCE_Y);
	}
		
	private enum LamniaStates
	{
		idle = 0,
		wandering,
		movingToTarget,
		attacking,
		specialAttacking
	}
}
