/*
 * Runs a flying enemy as a state machine that ticks about every 0.05 seconds. It stays idle until
 * a mob member comes within threatRadius, then flies in level, dives, snatches the target and
 * drags it a short way. It then attacks the target while holding it helpless, and flies to an
 * escape point before going idle again. currentState, target, and the target's isTargetedByGriffon
 * flag and OnDeath subscription carry across these steps; DropTarget, LetGoOfTarget and MyDeath
 * undo them according to the state reached. Snatching parents the target under the griffon and
 * turns off its physics and flocking; dropping it restores these and returns it to the mob.
 */
using UnityEngine;
using System.Collections;

public class GriffonBehaviour : AIBehaviour
{
	/// <summary>
	/// After the drag, the prey is snapped to this object's position.
	/// </summary>
	public GameObject preyHolder;

	private float flySpeed = 2f;
	private float flyHeight = 2.5f;
	private float diveSpeed = 3f;
	private float dragSpeed = 2f;
	
	/// <summary>
	/// Below this distance, flyingIn switches to diving.
	/// </summary>
	private float divingRadious = 2.75f;
	/// <summary>
	/// Serves both as the drag length after a snatch and as the arrival tolerance at the escape
	/// point.
	/// </summary>
	private float draggingDistance = 0.25f;
	/// <summary>
	/// Added to half of the griffon collider's x width to give the horizontal snatch range; an
	/// extent of 0.4 gives 0.5.
	/// </summary>
	private float snatchRadious = 0.1f;
	private float threatRadius = 5f;
	
	private Actor myActor;
	private GameObject target;
	
	private GriffonStates currentState;
	
	private Vector3 levelCenter;
	private Vector3 snatchingPoint = Vector3.zero;
	private Vector3 escapePoint = Vector3.zero;
	
	private float waitTime = 0.05f;
	
	private Actor MyActor
	{
		get
		{
			if(myActor == null)
				myActor = GetComponent<Actor>();
			return myActor;
		}
		set
		{
			myActor = value;
		}
	}
	
 	// Use this for initialization
 	void Start ()
 	{
 		MyActor = GetComponent<Actor>();
 		MyActor.unit.OnDeath += MyDeath;
 		// Collisions with every GardenBed present at start are ignored.
 		GardenBed[] gardens = (GardenBed[])FindObjectsOfType(typeof(GardenBed));
 		foreach(GardenBed garden in gardens)
 		{
  			Physics.IgnoreCollision(gameObject.collider, garden.gameObject.collider);  		
 		}
		currentState = GriffonStates.idle;
		// The body is placed at flyHeight once here, and flying in moves only in the horizontal
		// plane.
		transform.position = new Vector3(transform.position.x, flyHeight, transform.position.z);
		StartCoroutine(GriffoAI());
 	}
 	
	private IEnumerator GriffoAI()
 	{
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying)
		{
			if( IsActive() && (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase))
			{	
				if(currentState == GriffonStates.idle)
				{
					// An idle griffon searches only when it has no target or the target's health
					// ratio is at or below zero.
					if(target == null || target.GetComponent<Unit>().GetCurrentHealthRatio() <= 0)
					{
						FindTarget();
					}
				}
				else if(currentState == GriffonStates.flyingIn)
				{
					FlyTowardsTarget();	
					if(IsTargetWithingDivingRange())
						currentState = GriffonStates.diving;	
				}
				else if(currentState == GriffonStates.diving)
				{
					Dive();
					
					if(IsTargetWithingSnatchingRange())
					{
						SnatchTarget();
						currentState = GriffonStates.snatching;
						snatchingPoint = transform.position;
						// snatchingPoint is recorded for the drag check, and vertical velocity is
						// cut, so the drag stays at the snatch height.
						rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
						Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_land", gameObject);
					}
				}
				else if(currentState == GriffonStates.snatching)
				{
					DragTarget();
					
					if(WasDragDistanceTravelled())
					{		
						// Once the drag distance is covered, the prey's billboards are turned off
						// and its sprites reset, so the 90-degree roll about z takes effect. The
						// prey is then pinned at preyHolder and made helpless, and becomes the
						// unit's attack target.
						Actor targetActor = target.GetComponent<Actor>();
						targetActor.sprite.gameObject.GetComponent<Billboard>().isActive = false;
						targetActor.sprite.transform.localRotation = Quaternion.identity;
						if(targetActor.secondaySprite != null)
						{
							for(int i=0; i < targetActor.secondaySprite.Length; i++)
							{
								targetActor.secondaySprite[i].gameObject.GetComponent<Billboard>().isActive = false;
								targetActor.secondaySprite[i].transform.localRotation = Quaternion.identity;
							}
						}
						targetActor.gameObject.transform.Rotate(0,0,90);
						target.transform.position = preyHolder.transform.position;
						targetActor.unit.SetHelplessState();	
						rigidbody.velocity = Vector3.zero;			
						MyActor.unit.SetTarget(target.GetComponent<Unit>());	
						currentState = GriffonStates.attacking;											
					}
				}
				else if(currentState == GriffonStates.attacking)
				{
					AttackTarget();
					if(target == null || target.GetComponent<Unit>().GetCurrentHealthRatio() <= 0)
					{
						DropTarget();
						// Only the z part of the direction away from the chasee is kept, so the
						// escape runs along z.
						Vector3 escapeDir = transform.position - Singleton<GameManager>.Instance.GetMob().GetChaseePos();
						escapeDir = new Vector3 (0, 0, escapeDir.z);
						levelCenter = Singleton<LevelGenerator>.Instance.GetLevelCenter(Singleton<GameManager>.Instance.GetCurrentLevelIndex());
						escapePoint = transform.position + escapeDir.normalized * 10f;
						// The level centre is lifted to the escape point's height, so the 12-unit
						// limit measures horizontal distance only.
						levelCenter.y = escapePoint.y;
						if(Vector3.Distance( levelCenter, escapePoint ) > 12f)
						{
							// Example: a griffon at (0, y, 5) with the chasee at z 0 and the
							// centre at the origin gets a first point at z 15, which is 15 units
							// out; the factor 12 - 15 = -3 moves it to z 2.
							escapePoint = transform.position + escapeDir.normalized * (12f - Vector3.Distance( levelCenter, escapePoint ));
						}
						escapePoint = new Vector3(escapePoint.x, flyHeight, escapePoint.z);
						currentState = GriffonStates.flyingAway;
						Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_takeoff", gameObject);
					}
					// The attacking state yields an extra frame, so each of its ticks lasts one
					// frame plus waitTime.
					yield return null;
				}
				else if(currentState == GriffonStates.flyingAway)
				{
					FlyAway();
					// Arrival is judged with draggingDistance, 0.25, as the tolerance.
					if(Vector3.Distance(escapePoint, transform.position) < draggingDistance)
					{
						target = null;
						currentState = GriffonStates.idle;
						rigidbody.velocity = Vector3.zero;
						if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
							MyActor.unit.SetState(MyActor.unit.unitStates.idle);
					}
				}
			}
			yield return new WaitForSeconds(waitTime);
		}
 	}
 	
	private void FindTarget()
	{
  		if(Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.GetMob() != null)
  		{
			bool mobIsNearby = false;
			// Any Mobster or Leader collider within threatRadius counts as the mob being nearby;
			// the candidates then come from the whole mob, not just those colliders.
			Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
			foreach(var hit in hitColliders)
			{
				if(hit.gameObject.tag == "Mobster" || hit.gameObject.tag == "Leader")
				{
					mobIsNearby = true;
					break;
				}	
			}
			
			if(mobIsNearby)
			{
				Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActors();
				System.Collections.ArrayList candidates = new System.Collections.ArrayList();
	  			candidates.AddRange(actors);			
				candidates.Sort(new actorDistanceComparer());
				
				if(candidates.Count > 0)
				{
					// Only the last element after sorting is tried, and it must be unclaimed by
					// another griffon and within 12 units of the level centre.
					Actor targetCandidate = (Actor)candidates[candidates.Count-1];
					levelCenter = Singleton<LevelGenerator>.Instance.GetLevelCenter(Singleton<GameManager>.Instance.GetCurrentLevelIndex());
					if(!targetCandidate.unit.isTargetedByGriffon && Vector3.Distance(targetCandidate.transform.position, levelCenter) < 12f)
					{
						target = targetCandidate.gameObject;
						// Claiming the target sets its flag and subscribes LetGoOfTarget to its
						// death, and DropTarget or LetGoOfTarget undoes both. The state moves to
						// flyingIn only from idle.
						targetCandidate.unit.isTargetedByGriffon = true;
						((Actor)candidates[candidates.Count-1]).unit.OnDeath += LetGoOfTarget;
						if(currentState == GriffonStates.idle)
						{
							FocusRequested();						
							currentState = GriffonStates.flyingIn;
							Singleton<SoundManager>.Instance.PlaySound("Enemies/Griphon/sfx_smallenemy_griphon_vocal", gameObject);
						}
					}
				}
			}
  		}
	}
	
	private void LetGoOfTarget(Actor targetActor)
	{
		// The Unity object comparison is false once this component is destroyed, so a death event
		// that arrives later changes nothing.
		if(this != null)
		{
			targetActor.unit.OnDeath -= LetGoOfTarget;
			targetActor.unit.isTargetedByGriffon = false;
			
			// The target field stays set; in idle, the health check then triggers a new search,
			// while the attacking and flyingAway states handle the death themselves.
			if(currentState != GriffonStates.flyingAway && currentState != GriffonStates.attacking)
			{
				currentState = GriffonStates.idle;
				rigidbody.velocity = Vector3.zero;
				if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
					MyActor.unit.SetState(MyActor.unit.unitStates.idle);
			}
		}		
	}
	private void FlyTowardsTarget()
	{
		if(target == null || target.GetComponent<Unit>().isDestroyed())
		{
			currentState = GriffonStates.idle;
		}
		else
		{
			// Velocity keeps only the horizontal part, so the griffon stays at its height while
			// closing in.
			Vector3 dir = target.transform.position - gameObject.transform.position;
			SetFacingDir(dir);
			rigidbody.velocity = dir.normalized * flySpeed;
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
			if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
				MyActor.unit.SetState(MyActor.unit.unitStates.idle);
		}
	}
	
	private void Dive()
	{
		// This direction keeps its y part, so the dive descends toward the target.
		Vector3 dir = target.transform.position - gameObject.transform.position;
		SetFacingDir(dir);
		rigidbody.velocity = dir.normalized * diveSpeed;
		if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
			MyActor.unit.SetState(MyActor.unit.unitStates.running);	
	}
	
	private void SnatchTarget()
	{
		Actor targetActor = target.GetComponent<Actor>();
		// Removing the tag keeps the prey out of searches by tag, and kinematic trigger physics
		// let it ride as a child of the griffon.
		target.tag = "Untagged";
		target.rigidbody.isKinematic = true;
		target.collider.isTrigger = true;
		targetActor.unit.DisbandWithoutCooption();
		targetActor.flockingBehaviour.isActive = false;
		target.transform.parent = gameObject.transform;	
	}
	
	private void DragTarget()
	{
		// The drag runs along the line from the chasee to the prey, so the prey is pulled away
		// from the chasee.
		Vector3 dir = target.transform.position - Singleton<GameManager>.Instance.GetMob().GetChaseePos();
		dir.y = 0;
		rigidbody.velocity = dir.normalized * dragSpeed;
	}
	
	private void AttackTarget()
	{
		if( MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking)
		{
	  		MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
	}
	
	private void FlyAway()
	{		
		Vector3 dir = escapePoint - transform.position;
		SetFacingDir(dir);
		rigidbody.velocity = dir.normalized * flySpeed;
		if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
			MyActor.unit.SetState(MyActor.unit.unitStates.idle);
	}
	
	private void SetFacingDir(Vector3 direction)
	{
		// Only the facing field is set here, with no sprite flip; a z of 0 counts as Back.
		if(direction.z < 0)
		{
			MyActor.unit.verticalFacing = VerticalFacingDirection.Front;
		}
		else
		{
			MyActor.unit.verticalFacing = VerticalFacingDirection.Back;
		}
	}
	
	private bool IsTargetWithingDivingRange()
	{
		if(target != null && !target.GetComponent<Actor>().unit.isDestroyed())
			return Vector3.Distance(transform.position, target.transform.position) < divingRadious;
		else
			return false;
	}
	
	private bool IsTargetWithingSnatchingRange()
	{
		// Requires the bottoms of both colliders to be within 0.15 vertically, as well as the
		// horizontal range.
		return (Mathf.Abs(target.collider.bounds.min.y - collider.bounds.min.y) < 0.150f) && GlobalStuff.IsTargetWithinRange(transform.position, target, snatchRadious + gameObject.collider.bounds.extents.x);
	}
	
	private bool WasDragDistanceTravelled()
	{
		return (Vector3.Distance(snatchingPoint, transform.position) > draggingDistance);
	}
	
	private void MyDeath(Actor MyActor)
	{
		// Gravity lets the dead griffon fall, and any prey it holds is released.
		rigidbody.useGravity = true;
		DropTarget();
	}
	
	private void DropTarget()
	{
  		if(target != null)
  		{
			Actor targetActor = target.GetComponent<Actor>();
			// Before a snatch, only the claim and the death subscription are released.
			if(currentState == GriffonStates.idle || currentState == GriffonStates.flyingIn || currentState == GriffonStates.diving)
			{
				targetActor.unit.OnDeath -= LetGoOfTarget;
				targetActor.unit.isTargetedByGriffon = false;
				target = null;
				return;
			}
			if(!targetActor.unit.isDestroyed())
			{
				
				// A prey that is still alive is tagged Pedestrian, its physics are restored, and
				// it is added back to the mob as idle.
				target.tag = "Pedestrian";
				target.collider.isTrigger = false;
				target.rigidbody.isKinematic = false;
				Singleton<GameManager>.Instance.GetMob().AddPedestrianToMob(targetActor, false, true);
				targetActor.unit.SetState(targetActor.unit.unitStates.idle);
			}
			targetActor.unit.OnDeath -= LetGoOfTarget;
			targetActor.unit.isTargetedByGriffon = false;
			targetActor.sprite.gameObject.GetComponent<Billboard>().isActive = true;
			if(targetActor.secondaySprite != null)
			{
				for(int i=0; i < targetActor.secondaySprite.Length; i++)
				{
					targetActor.secondaySprite[i].gameObject.GetComponent<Billboard>().isActive = true;
				}
			}
			// In every case, the prey is unparented, its rotation is reset and it is placed on the
			// ground height at its x and z.
			target.transform.parent = null;
			target.transform.rotation = Quaternion.identity;
			target.transform.position = new Vector3(target.transform.position.x, GlobalStuff.GetGroundPos(target.transform.position).y, target.transform.position.z);
			target = null;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Collision handling is passed to the base behaviour.
		CollisionEvent(collision);
	}
}
