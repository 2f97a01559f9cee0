/*
 * Moves a unit along paths computed by a Seeker, which it adds to itself in Awake along with a
 * path smoothing modifier. Every 0.5 s a coroutine asks for a new path to movementTarget unless
 * that target is NULL_VECTOR, and OnPathComplete stores the result. Other code must call
 * MoveTowardsTarget repeatedly to steer along the stored path and to switch the unit between
 * running and idle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MovementPathfinding : MonoBehaviour
{
	private const float SPEED_ADJUSTMENT = 1.0f;
	private const float NEXT_WAYPOINT_DISTANCE = 0.75f;
	private const float NEW_PATH_CHECK_TIME = 0.5f;
	
	private Actor myActor;
	private Seeker seeker;
	private Pathfinding.SimpleSmoothModifier smoothModifier;
	private List<Vector3> currentVectorPath;
	private int currentWaypoint;
	/// <summary>
	/// NULL_VECTOR here means no destination, so no paths are requested and the unit stays idle.
	/// </summary>
	private Vector3 movementTarget = Constants.NULL_VECTOR;
	private float speed = 1.0f;

	private void Awake()
	{
		myActor = gameObject.GetComponent<Actor>();
		seeker = gameObject.AddComponent<Seeker>();
		smoothModifier = gameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
        smoothModifier.maxSegmentLength = 1.0f;
		smoothModifier.iterations = 1;
		
		currentVectorPath = new List<Vector3>();
		StartCoroutine(UpdatePath());
	}
	
	private IEnumerator UpdatePath()
	{
		while(myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
		{
			if(movementTarget != Constants.NULL_VECTOR)
			{
				// The path is computed asynchronously, and OnPathComplete receives the result.
				seeker.StartPath(transform.position, movementTarget, OnPathComplete);
			}
			yield return new WaitForSeconds(NEW_PATH_CHECK_TIME);	
		}
	}
	
	public void OnPathComplete(Pathfinding.Path p)
	{
		// Paths with one point or fewer are ignored, so the previous path stays in use.
		if (p.vectorPath.Count > 1)
		{
			currentVectorPath.Clear();
			foreach(Vector3 x in p.vectorPath)
			{
				currentVectorPath.Add(x);
			}
			// Index 0 is the path's start near the current position, so steering begins at the
			// next point; each new path resets progress this way.
			currentWaypoint = 1;
		}
	}
	
	public void SetSpeed(float newSpeed)
	{
		speed = newSpeed;
	}
	
	public void SetMovementTarget(Vector3 newMovementTarget)
	{
		movementTarget = newMovementTarget;
	}
	
	/// <summary>
	/// Sets velocity straight toward the current waypoint at speed × SPEED_ADJUSTMENT; with no
	/// destination or an exhausted path it stops and pushes idle.
	/// </summary>
	public void MoveTowardsTarget()
	{
		if (movementTarget != Constants.NULL_VECTOR && currentVectorPath.Count > 0 && currentWaypoint < currentVectorPath.Count)
		{
			if(myActor.unit.GetCurrentState() != myActor.unit.unitStates.running)
			{
				myActor.unit.PushState(myActor.unit.unitStates.running);
			}
			
			Vector3 direction = (currentVectorPath[currentWaypoint] - transform.position).normalized;
			rigidbody.velocity = direction.normalized*speed*SPEED_ADJUSTMENT;

			// Within 0.75 of the waypoint it moves to the next one, and once past the last one the
			// else branch stops the unit.
			if (Vector3.Distance(transform.position,currentVectorPath[currentWaypoint]) < NEXT_WAYPOINT_DISTANCE) 
			{
 	  		    currentWaypoint++;
    	    }
		}
		else
		{
			if(myActor.unit.GetCurrentState() != myActor.unit.unitStates.idle)
			{
				myActor.unit.PushState(myActor.unit.unitStates.idle);
			}
			rigidbody.velocity = Vector3.zero;
		}
	}
}
