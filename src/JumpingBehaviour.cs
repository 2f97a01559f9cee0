/*
 * Ranged enemy AI that runs a coroutine tick every 2 s while its unit is not dying. During the
 * action phase, a target closer than 1 makes it jump to a random nearby spot, and a target closer
 * than rangeAttackRange makes it throw a rock. Targets come from a sphere scan for visible Mobster
 * or Leader objects, and the nearest one is kept. Touching a Prop while not attacking makes the
 * unit attack that prop.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (Rigidbody))] 
public class JumpingBehaviour : AIBehaviour
{
	/// <summary>
	/// This is the length of one AI tick, and it is also the amount added to elapsedTime on each
	/// tick.
	/// </summary>
	private const float waitTime = 2.0f;
	private const float findNewTargetTime = 0.5f;
	
	public float rangeThreatRadius = 6.0f;
	public float rangeAttackRange = 6.0f;
	
	private float meleeAttackRange = 1.0f;
	
	private const float maxVelocity = 4.0f;
	private const float chaseSpeed = 5000.0f;
	private const float force = 35.0f;
	private const float yforce = 200.0f;
	
	public float minDistance = 4.0f;
	public float maxDistance = 6.0f;
	
	private GameObject target;
	private float elapsedTime;
	
	private Actor myActor = null;
	/// <summary>
	/// Fetches the Actor lazily, so code that runs before Start still gets a component.
	/// </summary>
	private Actor MyActor
	{
		get
		{
			if(myActor == null)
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
	
	private void Start()
	{		
		MyActor = GetComponent<Actor>();
		StartCoroutine("JumpingBehaviourAI");
	}

	private IEnumerator JumpingBehaviourAI()
	{
		// The loop ends once the unit enters the dying state, which stops all further jumping,
		// throwing and retargeting.
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying)
		{
			if(isActive && Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase && target != null)
			{
				float distanceToTarget = Vector3.Distance(target.transform.position, this.transform.position);
				// Melee range is checked first, so a target within 1 unit triggers a jump and
				// never a rock throw.
				if(distanceToTarget < this.meleeAttackRange)
				{
					Jump();
				}
				else if (distanceToTarget < this.rangeAttackRange)
				{
					RangeAttack((IDestructible)target.GetComponent(typeof(IDestructible)));
				}
			}

			// elapsedTime starts at 0, so the first tick has no target; after that each tick adds
			// 2 > 0.5, so every later tick searches again.
			if (elapsedTime > findNewTargetTime)
			{
				FindTarget();
				elapsedTime = 0f;
			}
			
			elapsedTime += waitTime;
			
			yield return new WaitForSeconds(waitTime);	
		}
	}
	
	/// <summary>
	/// Pushes toward the target with a large force, caps speed at 4 and drops vertical velocity;
	/// with no target it brakes instead.
	/// </summary>
	private void MoveTowardsTarget()
	{
		if(target != null)
		{
			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
			{
				MyActor.unit.SetState(MyActor.unit.unitStates.running);
			}
			Vector3 direction = target.transform.position - gameObject.transform.position;
			rigidbody.AddForce(direction.normalized*chaseSpeed, ForceMode.Force);
			
			if(rigidbody.velocity.magnitude > maxVelocity)
			{
				rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
			}
			
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0.0f, rigidbody.velocity.z);
		}
		else
		{
			// Velocity decays by 10% per call until it drops below 0.1, then it is zeroed and a
			// running unit goes idle.
			rigidbody.velocity *= 0.9f;
			
			if(rigidbody.velocity.magnitude < 0.1)
			{
				if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running)
				{
					MyActor.unit.SetState(MyActor.unit.unitStates.idle);
				}
				rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}
	}
	
	/// <summary>
	/// Picks a landing spot around the point where the main camera's forward ray meets the Ground
	/// layer, not around the target, then launches the rigidbody toward it with an upward push.
	/// </summary>
	private void Jump()
	{
		Vector3 jumpPosition;
		Vector3 hitPoint = new Vector3();
		// If the ray hits no ground, hitPoint stays at the origin and the spot is chosen around
		// (0,0,0).
		RaycastHit[] raycastResult = Physics.RaycastAll(Camera.main.transform.position, Camera.main.transform.forward, Mathf.Infinity, 1 << LayerMask.NameToLayer("Ground"));
		if(raycastResult.Length > 0)
		{
			RaycastHit hit = raycastResult[0];
			
			hitPoint = hit.point;
		}
		
		// Up to 500 candidates are tried; if every one is blocked, the last candidate is used
		// anyway.
		int numTries = 0;
		bool positionFound = false;
		do
		{
			float xDisplacement = UnityEngine.Random.Range(minDistance, maxDistance);
			// Each axis gets a random size from 4 to 6 and a random sign; for example, hit
			// (10,0,10) with +5 on x and −4.5 on z gives (15,0,5.5).
			xDisplacement *= UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f ? 1.0f : -1.0f;
			float yDisplacement = UnityEngine.Random.Range(minDistance, maxDistance);
			yDisplacement *= UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f ? 1.0f : -1.0f;
			jumpPosition = new Vector3(hitPoint.x + xDisplacement, hitPoint.y, hitPoint.z + yDisplacement);
			
			
			// Sweeps this rigidbody along the straight path to the candidate, and any Building hit
			// along the way rejects that candidate.
			RaycastHit[] raycastResult2 = gameObject.rigidbody.SweepTestAll(jumpPosition - transform.position, Vector3.Distance(transform.position, jumpPosition));

			bool isBuilding = false;
			foreach (RaycastHit hit in raycastResult2) 
			{
				if (hit.collider.gameObject.tag == "Building")
				{
					isBuilding = true;
				}

			}
			if(!isBuilding)
			{
				positionFound = true;
			}
			else
			{
				numTries += 1;
			}
		}while(!positionFound && numTries < 500);
		
		// The direction is just jumpPosition minus the current position.
		Vector3 direction = new Vector3((jumpPosition - gameObject.transform.position).x, (jumpPosition - gameObject.transform.position).y, (jumpPosition - gameObject.transform.position).z);
		// Both forces are multiplied by mass, so the jump is the same whatever mass the rigidbody
		// has.
		gameObject.rigidbody.AddForce(direction.normalized*force*rigidbody.mass);
		gameObject.rigidbody.AddForce(Vector3.up*yforce*rigidbody.mass);
	}
	
	/// <summary>
	/// Rebuilds the threat list on every call; with no threats it clears target and gives up focus.
	/// </summary>
	private void FindTarget()
	{
		ArrayList threats = new ArrayList();
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, rangeThreatRadius);
		
		foreach (Collider hitCollider in hitColliders)
		{
			if (hitCollider.gameObject.tag == "Mobster" || hitCollider.gameObject.tag == "Leader")
			{
				Unit unit = hitCollider.gameObject.GetComponent<Unit>();
				// A blinded jumper rejects every candidate, so it ends with no target.
				if(!unit.IsStealthModeActive() && !MyActor.unit.isBlinded)
				{
					threats.Add(hitCollider.gameObject);
				}
			}
		}
		
		if (threats.Count > 0)
		{
			// Sorting by distance from this object puts the nearest threat first.
			threats.Sort(new gameObjectDistanceComparer(transform.position));
			this.target = (GameObject)threats[0];
			FocusRequested();
		}
		else
		{
			this.target = null;
			FocusRelinquished();
		}
	}
	
	private void Attack(IDestructible target)
	{
		if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking)
		{
			MyActor.unit.SetTarget(target);
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
	}
	
	/// <summary>
	/// Spawns a rock above this unit and throws it toward the target's position, with lift and
	/// spin.
	/// </summary>
	private void RangeAttack(IDestructible target)
	{
		GameObject rockProjectile = (GameObject)Instantiate(Singleton<GameManager>.Instance.prefabs.projectiles.rock);
		Physics.IgnoreCollision(gameObject.collider, rockProjectile.collider);
		// The rock starts at 4/3 of the collider's half-height above this unit's position, and
		// collisions with the thrower are ignored.
		rockProjectile.transform.position = new Vector3(transform.position.x, transform.position.y + gameObject.collider.bounds.extents.y*4/3, transform.position.z);
		Vector3 targetPos = target.GetGameObject().transform.position;
		Vector3 direction = new Vector3((targetPos - rockProjectile.transform.position).x, (targetPos - rockProjectile.transform.position).y, (targetPos - rockProjectile.transform.position).z);
		// The direction is not normalized, so a farther target gets a proportionally stronger
		// throw.
		rockProjectile.rigidbody.AddForce(direction*force);
		rockProjectile.rigidbody.AddForce(Vector3.up*yforce);
		rockProjectile.rigidbody.AddTorque(new Vector3(1.0f, 1.0f, 0.0f)*yforce);
	}

	/// <summary>
	/// Bumping into a Prop while not already attacking makes the unit target that prop and push the
	/// attacking state.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.gameObject.tag == "Prop" && MyActor != null && MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking)
		{
			MyActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
	}
}
