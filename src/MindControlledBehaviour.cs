/*
 * Ally AI for a mind-controlled unit, which is active from Start. Its coroutine ticks every
 * 0.3–0.5 s until the unit is dying. During the action phase it walks at a fixed speed toward its
 * current target and starts an attack once the target is within the unit's attack radius. About
 * every half second it asks the unit for a fresh target, turns the sprite toward it and requests
 * or releases focus.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (Rigidbody))] 
public class MindControlledBehaviour : AIBehaviour
{
	private const float findNewTargetTime = 0.5f;
	
	private const float maxVelocity = 1.0f;
	private IDestructible target;
	private float elapsedTime;
	
	private Actor myActor = null;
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
		isActive = true;
		MyActor = GetComponent<Actor>();
		StartCoroutine("MindControlledBehaviourAI");
	}

	private IEnumerator MindControlledBehaviourAI()
	{
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying)
		{
			if(isActive && Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
			{
				MoveTowardsTarget();
				if(target != null && !target.isDestroyed())
				{
					// Measures from the point on this collider's bounds nearest the target, so
					// this unit's own size does not count against its attack radius.
					float distanceToTarget = Vector3.Distance(collider.ClosestPointOnBounds(target.GetGameObject().transform.position), target.GetGameObject().transform.position);
					if(distanceToTarget < this.MyActor.unit.GetAttackRadius())
					{
						Attack(target);
					}
				}
			}

			// One tick adds at most 0.5, which is not above 0.5, while two ticks add at least 0.6,
			// so a retarget happens on every second tick.
			if (elapsedTime > findNewTargetTime)
			{
				elapsedTime = 0f;
				
				this.target = MyActor.unit.FindTarget();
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
			
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			elapsedTime += waitTime;
			
			yield return new WaitForSeconds(waitTime);	
		}
	}
	
	private void MoveTowardsTarget()
	{
		if(target != null && !target.isDestroyed())
		{
			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
			{
				MyActor.unit.SetState(MyActor.unit.unitStates.running);
			}
			Vector3 direction = target.GetGameObject().transform.position - gameObject.transform.position;
			// Velocity is set directly instead of adding a force, so the unit always moves at
			// exactly maxVelocity = 1 toward the target.
			rigidbody.velocity = direction.normalized*maxVelocity;
		}
		else
		{
			// With no live target the unit stops at once and goes idle.
			rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
			{
				MyActor.unit.SetState(MyActor.unit.unitStates.idle);
			}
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
	/// Colliding with a Prop while not attacking redirects the unit to attack that prop.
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
