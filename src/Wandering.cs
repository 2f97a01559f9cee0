/*
 * Idle wandering AI that only acts when the mob's chase position is within 40 units, and sleeps
 * 1–1.2 s between checks otherwise. When nearby and active, it ticks every 0.1–0.2 s and picks a
 * new goal every 2–8 s. Each goal is either standing still (60% chance) or a ground point near the
 * current position that stays within 2 units of the starting point. Between goal changes it steers
 * toward the goal with capped speed and toggles the unit between running and idle from its
 * velocity.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (Rigidbody))] 
public class Wandering : AIBehaviour
{
	private const float MIN_FORCE_THRESHOLD = 0.05f;
	/// <summary>
	/// Beyond this distance from the mob's chase position, the unit skips all wandering work.
	/// </summary>
	private const float MIN_DISTANCE_TO_ACTIVE = 40.0f;
	
	private const float MAX_WANDER_DISTANCE = 2.0f;
	private float maxWanderRadius = 0.75f;
	private float minWanderRadius = 0.25f;
	private Vector3 wanderingTarget;
	private Vector3 wanderingStartingPoint;
	
	private const float minTimeWait = 0.1f;
	private const float maxTimeWait = 0.2f;
	private float timeToWait;
	private const float minTimeChangeDir = 2.0f;
	private const float maxTimeChangeDir = 8.0f;
	
	private float maxVelocity = 1.5f;
	public float chaseSpeed = 20.0f;
	private const float chanceStill = 0.6f;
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
		MyActor = GetComponent<Actor>();
		StartCoroutine("WanderingAI");
		wanderingTarget = transform.position;
		wanderingStartingPoint = transform.position;
	}	
	
	private void OnDestroy()
	{
		StopCoroutine("WanderingAI");
	}
	
	/// <summary>
	/// Reactivating re-anchors the wander area at the current position.
	/// </summary>
	public override void SetActive(bool active)
	{
		wanderingStartingPoint = transform.position;
		base.SetActive(active);
	}
	
	private IEnumerator WanderingAI()
	{
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying)
		{
			if(Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.GetMob() != null && Vector3.Distance(transform.position, Singleton<GameManager>.Instance.GetMob().GetChaseePos()) < MIN_DISTANCE_TO_ACTIVE)
			{
				if(isActive)
				{
					// timeToWait starts at 0, so the first goal is chosen on the second tick;
					// after that, changes come every 2–8 s.
					if (elapsedTime > timeToWait)
					{
						FindWanderingTarget();
						elapsedTime = 0f;
						timeToWait = UnityEngine.Random.Range(minTimeChangeDir, maxTimeChangeDir);
					}
					MoveTowardsWanderingTarget();
				}
				
				float waitTime = UnityEngine.Random.Range(minTimeWait, maxTimeWait);
				elapsedTime += waitTime;
				
				yield return new WaitForSeconds(waitTime);	
			}
			else
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f, 1.2f));	
			}
		}
	}
	
	private void MoveTowardsWanderingTarget()
	{
		// Vector3.zero is the marker for standing still, so a goal exactly at the world origin is
		// also treated as standing still.
		if(wanderingTarget == Vector3.zero || Vector3.Distance(transform.position, wanderingTarget) < 0.2)
		{
			rigidbody.velocity = Vector3.zero;
		}
		else
		{
			Vector3 direction = wanderingTarget - gameObject.transform.position;
			rigidbody.AddForce(direction.normalized*chaseSpeed, ForceMode.Force);
			
			if(rigidbody.velocity.magnitude > maxVelocity)
			{
				rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
			}
			
			// Vertical speed is removed after the speed cap, so horizontal speed can end up below
			// 1.5.
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0.0f, rigidbody.velocity.z);
		}
		
		// Below 0.05 the unit is stopped completely and a running unit goes idle; otherwise an
		// idle unit starts running.
		if(rigidbody.velocity.magnitude < MIN_FORCE_THRESHOLD)
		{
			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running)
			{
				MyActor.unit.SetState(MyActor.unit.unitStates.idle);
			}
			rigidbody.velocity = Vector3.zero;
		}
		else
		{
			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
			{
				MyActor.unit.SetState(MyActor.unit.unitStates.running);
			}
		}
	}
	
	private void FindWanderingTarget()
	{
		// With a 0.6 chance the unit stands still; otherwise it picks a new point to walk to.
		if(UnityEngine.Random.Range(0.0f, 1.0f) < chanceStill)
		{
			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running)
			{
				MyActor.unit.SetState(MyActor.unit.unitStates.idle);
			}
			wanderingTarget = Vector3.zero;
		}
		else
		{
			
			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
			{
				MyActor.unit.SetState(MyActor.unit.unitStates.running);
			}
			Vector3 wanderPlusMinus;
		 	int counter = 0;
			// Each axis moves 0.25–0.75 in a random direction; for example, from start (0,0,0) at
			// x 1.5, an offset of +0.6 on x and −0.5 on z gives a distance of about 2.16 > 2, so
			// it retries.
			do
			{
				wanderPlusMinus = gameObject.transform.position;
				if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
				{
					wanderPlusMinus.x += UnityEngine.Random.Range(-maxWanderRadius, -minWanderRadius);
				}
				else
				{
					wanderPlusMinus.x += UnityEngine.Random.Range(minWanderRadius, maxWanderRadius);
				}
				
				if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
				{
					wanderPlusMinus.z += UnityEngine.Random.Range(-maxWanderRadius, -minWanderRadius);
				}
				else
				{
					wanderPlusMinus.z += UnityEngine.Random.Range(minWanderRadius, maxWanderRadius);
				}
				counter ++;
			}while(Vector3.Distance(wanderingStartingPoint, wanderPlusMinus) > MAX_WANDER_DISTANCE && counter < 200);
			
			// After 200 failed tries, the unit heads back to its starting point.
			if(counter >= 200)
			{
				wanderPlusMinus = wanderingStartingPoint;
			}
			// The chosen point is projected onto the ground before it becomes the goal, and the
			// sprite is turned to face it.
			wanderPlusMinus = GlobalStuff.GetGroundPos(wanderPlusMinus);
			wanderingTarget = wanderPlusMinus;
			Util.SetSpriteOrientation(myActor, wanderingTarget - transform.position);
		}
	}
}
