/*
 * Makes a unit run straight away from the target its Unit picks, and stop when it has none. It
 * moves only while active and in the action phase, but it refreshes its target about every half
 * second on every tick. Touching a Prop pushes the attacking state with that prop as the target.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class CowardBehaviour : AIBehaviour
{
	#region params
	/// <summary>
	/// Used directly as the velocity magnitude, with no force, so the unit flees at a constant
	/// speed of 3.
	/// </summary>
	private float maxVelocity = 3;
	private const float findNewTargetTime = 0.5f;
	#endregion params

	#region members
  	private IDestructible target;
  	
  	private float elapsedTime;

	private Actor myActor;
	#endregion members
	
	#region properties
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
  		isActive = true;
		MyActor = GetComponent<Actor>();
		StartCoroutine("CowardBehaviourAI");
  	}
  	
 	private IEnumerator CowardBehaviourAI()
  	{
  		while(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying)
  		{
  			if( isActive && (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase))
				MoveAwayFromTarget();
			
			// Waits of 0.3 to 0.5 seconds add up; for example, 0.4 + 0.3 = 0.7 exceeds 0.5, so the
			// target refreshes on every second or third tick.
			if(elapsedTime > findNewTargetTime)
			{
				elapsedTime = 0;
				target = MyActor.unit.FindTarget();
				if(target != null)
				{			
					Util.SetSpriteOrientation(myActor, target.GetGameObject().transform.position - transform.position);
					FocusRequested();	
				}
				else
				{
					FocusRelinquished();
				}
				
			}

	  		float waitTime = Random.Range(0.3f, 0.5f);
	  		elapsedTime += waitTime;
	  		yield return new WaitForSeconds(waitTime);
  		}
  	}

  	private void MoveAwayFromTarget ()
  	{
  		
  		if(target != null && !target.isDestroyed())
  		{ 
  			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
  				MyActor.unit.SetState(MyActor.unit.unitStates.running);
  			
  			// Points from the target to this unit, so the velocity carries it away; if their
  			// positions coincide, the normalized vector is zero and the unit stands still.
  			Vector3 targetDirection= gameObject.transform.position - target.GetGameObject().transform.position;
			rigidbody.velocity = targetDirection.normalized * maxVelocity;
  		}
  		else
  		{
  			// With no target, or a destroyed one, the unit stops and is forced to idle from any
  			// state.
  			rigidbody.velocity = new Vector3(0,0,0);
	  		if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
	  			MyActor.unit.SetState(MyActor.unit.unitStates.idle);
  		}
  	}
  	
  	private void Attack(IDestructible target)
  	{
		// Pushes attacking only when the unit is not already in that state, so repeated calls push
		// it once.
		if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking)
		{
	  		MyActor.unit.SetTarget(target);
	  		MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
  	}
  	
  	void OnCollisionEnter(Collision collision)
	{
	  	if(collision.collider.gameObject.tag == "Prop")
	  	{			
	  		// The same guard applies to props, so a unit that is already attacking ignores further
	  		// prop contacts.
	  		if(MyActor != null && (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking))
	  		{
		  		MyActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
		  		MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
	  		}
	  	}
	}
}
