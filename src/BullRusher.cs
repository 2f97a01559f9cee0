/*
 * Drives a charging enemy with a coroutine that ticks every 0.3 to 0.5 seconds. Once the actor's
 * sprite has been reported visible, and while the game is in the action phase, it pushes the
 * rigidbody toward a Mobster or Leader. FindTarget halts the body, picks a candidate and fixes the
 * charge direction and start point once, so the charge does not steer toward a target that moves.
 * Collisions damage props and mob members. Hitting another Enemy, a Building or an InvisibleWall
 * stops the rusher, may stun it, and makes it pick a new target.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class BullRusher : AIBehaviour
{	
	#region params
	/// <summary>
	/// Radius of the OverlapSphere in FindTarget; only Mobster or Leader colliders inside it can
	/// become targets.
	/// </summary>
	public float threatRadius = 6;
	/// <summary>
	/// The loop retargets once the rusher is more than 10 units from startPosition; the same value
	/// is also compared against elapsedTime.
	/// </summary>
	private const float MAX_DISTANCE_BULLRUSH = 10.0f;
	private const float MAX_TIME_BULLRUSH = 4.0f;
	
	private float maxVelocity = 10;
	/// <summary>
	/// Force added on each tick of the loop before the speed is clamped to maxVelocity.
	/// </summary>
	private float chaseSpeed = 10000;
  	private const float MIN_VEL_DAMAGE_SELF = 0.05f;
  	private const float MIN_VEL_DAMAGE_MOB = 0.1f;
    private const float STUNNED_TIME = 4.0f;
	private const float FIND_NEW_TARGET_TIME = 0.5f;
	private const float WAIT_BEFORE_CHARGING_TIME = 1.0f;
	#endregion params

	#region members
  	private GameObject target;
  	
  	/// <summary>
  	/// Set only when a target is chosen, so the charge follows this vector even if the target
  	/// moves.
  	/// </summary>
  	private Vector3 targetDirection;
  	private Vector3 startPosition;
  	private Vector3 targetPosition;
  	
  	/// <summary>
  	/// Sum of the loop's random waits since the last FindTarget call.
  	/// </summary>
  	private float elapsedTime;

	private Actor myActor;
	
  	private VisibilityNotifier myVisibilityNotifier;
	#endregion members
	
	#region properties

	/// <summary>
	/// Lazily fetches the Actor, so a collision that arrives before Start still finds it.
	/// </summary>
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
	#endregion properties

  	// Use this for initialization
  	void Start ()
  	{
  		// Starts inactive; VisibilityChanged turns it on when the sprite becomes visible, and
  		// nothing here turns it off again.
  		isActive = false;
  		
		MyActor = GetComponent<Actor>();
		myVisibilityNotifier = MyActor.sprite.gameObject.AddComponent<VisibilityNotifier>();
		myVisibilityNotifier.OnVisibilityChanged += VisibilityChanged;
		StartCoroutine("BullRusherAI");
  	}
  	
 	private IEnumerator BullRusherAI()
  	{
  		while(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying)
  		{
  			if( isActive && (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase))
			{	
		  		MoveTowardsTarget();
		  		
		  		// Example: a charge that started at the origin and has reached (10.5, 0, 0) has
		  		// gone past 10 units, so a new target is picked and the timer resets.
		  		if( (target == null) || (elapsedTime > MAX_DISTANCE_BULLRUSH) || Vector3.Distance(transform.position, startPosition) > MAX_DISTANCE_BULLRUSH)
		  		{
		  			FindTarget();
		  			elapsedTime = 0;
		  		}
			}
	  		
	  		// elapsedTime grows even while the rusher is inactive or outside the action phase.
	  		float waitTime = Random.Range(0.3f, 0.5f);
	  		elapsedTime += waitTime;
	  		yield return new WaitForSeconds(waitTime);
  		}
  	}
  	
  	private void VisibilityChanged(bool state)
  	{
  		if(state)
  			isActive = true;
  	}

  	private void MoveTowardsTarget ()
  	{
  		if(target != null)
  		{
  			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
  				MyActor.unit.SetState(MyActor.unit.unitStates.running);
	  		rigidbody.AddForce(targetDirection.normalized * chaseSpeed);
			if(rigidbody.velocity.magnitude > maxVelocity)
			{
				rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
			}
			// Y is zeroed after the clamp, so the body stays on the ground plane; its horizontal
			// speed can end up below maxVelocity.
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
  		}
  		else
  		{  
  			target = null;
  			// With no target, the body slows by 10% per tick: speed 10 falls below 0.1 after 44
  			// ticks, then snaps to zero and the unit goes idle.
  			rigidbody.velocity *= 0.9f;  			
			if(rigidbody.velocity.magnitude < 0.1)
			{
				if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running)
					MyActor.unit.SetState(MyActor.unit.unitStates.idle);
				rigidbody.velocity = new Vector3(0, 0, 0);
			}
  		}
  		
  	}
	
	private void FindTarget()
	{
		// Zeroed before the search, so every retarget halts the charge even when no new target is
		// found.
		rigidbody.velocity = new Vector3(0,0,0);
		System.Collections.ArrayList potentialTargets = new System.Collections.ArrayList();
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
		foreach(var hit in hitColliders)
		{
			if(hit.gameObject.tag == "Mobster" || hit.gameObject.tag == "Leader")
			{
				Unit hitUnit = hit.gameObject.GetComponent<Unit>();
				// Stealthed units are skipped, and while this unit is blinded no candidate is
				// added at all.
				if(!hitUnit.IsStealthModeActive() && !MyActor.unit.isBlinded)
					potentialTargets.Add(hit.gameObject);
			}	
		}
		
		if(potentialTargets.Count > 0)
		{
			
			// Only the first element after sorting is tried; if a Building blocks it, target and
			// startPosition keep their old values.
			potentialTargets.Sort(new gameObjectDistanceComparer(transform.position));
			GameObject targetCandidate = (GameObject)potentialTargets[0];
			RaycastHit[] hits;
			bool isTargetOccludedByBuilding = false;
			// The ray runs from the rusher to the candidate and is cut at their distance, so only
			// buildings between them count.
			hits = Physics.RaycastAll(transform.position, targetCandidate.transform.position - transform.position, Vector3.Distance(transform.position, targetCandidate.transform.position) );
			
			foreach(var hit in hits)
			{
				if(hit.collider.gameObject.tag == "Building")
				{
					isTargetOccludedByBuilding = true;
				}
			}
				
			if(!isTargetOccludedByBuilding)
			{
				target = targetCandidate;
				startPosition = gameObject.transform.position;
				targetPosition = target.transform.position;
				targetDirection = targetPosition - startPosition;
				Util.SetSpriteOrientation(myActor,-targetDirection);
				FocusRequested();
			}
		}
		else
		{
			target = null;
			FocusRelinquished();
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(MyActor != null && (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying))
		{
			if( collision.collider.gameObject.tag == "Prop" )
			{			
		  		// Prop damage scales with speed: a base of 5 at speed 10 gives 5 × 2 × 10 = 100.
		  		collision.gameObject.GetComponent<Prop>().TakeDamage(MyActor.unit, MyActor.unit.CalcDamage() * 2 * rigidbody.velocity.magnitude, false);
			}
			else if((collision.collider.gameObject.tag == "Mobster") || (collision.collider.gameObject.tag == "Leader"))
		  	{			
		  		if(rigidbody.velocity.magnitude > MIN_VEL_DAMAGE_MOB)
		  			collision.gameObject.GetComponent<Unit>().TakeDamage(MyActor.unit, MyActor.unit.CalcDamage(), false);
		  	}
		  	else if(collision.collider.gameObject.tag == "Enemy")
		  	{			
		  		// The stun needs speed above 0.05, but the stop and retarget happen at any speed.
		  		if(rigidbody.velocity.magnitude > MIN_VEL_DAMAGE_SELF)
					MyActor.unit.SetStunState(STUNNED_TIME, Singleton<GameManager>.Instance.prefabs.fxs.enemigoStuneado); 
			  	if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running)
		  			MyActor.unit.SetState(MyActor.unit.unitStates.idle);	
				rigidbody.velocity = new Vector3(0, 0, 0);
				target = null;
				FindTarget();
		  	}
		  	// This is a separate if rather than an else branch; walls are handled in the same way
		  	// as an Enemy hit.
		  	if(collision.collider.gameObject.tag == "Building" || collision.collider.gameObject.tag == "InvisibleWall")
		  	{			
		  		if(rigidbody.velocity.magnitude > MIN_VEL_DAMAGE_SELF)
					MyActor.unit.SetStunState(STUNNED_TIME, Singleton<GameManager>.Instance.prefabs.fxs.enemigoStuneado); 
			  	if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running)
		  			MyActor.unit.SetState(MyActor.unit.unitStates.idle);	
				rigidbody.velocity = new Vector3(0, 0, 0);
				target = null;
				FindTarget();
		  	}
		}
	}
}
