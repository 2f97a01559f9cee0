/*
 * Moves a squad of patrolling giants in step with the rhythm manager's note events. Each note
 * advances a small state machine: idle to walking, walking back to idle, or, if an attack is
 * queued, all giants attack. The next note then returns the squad to idle. FixedUpdate moves the
 * squad only while it is walking. Deaths shrink the member list, and the controller unsubscribes
 * and destroys itself once the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquadController : MonoBehaviour
{
	//READ ONLY
	public PatrollingGiantBehaviour[] squad;
	/// <summary>
	/// Turned into a world direction once in Start; any value other than the four handled ones
	/// leaves direction at zero.
	/// </summary>
	public SquadDirection startingDirection;
	public float squadSpeed = 7;
	
	//PRIVATE VARS
	private SquadStates currentState;
	
	private Vector3 direction;
	
	//Synchronized to rhythm
	private bool attackPending = false;
	
	private List<PatrollingGiantBehaviour> squadList;
	
	
	
	
	private void Start()
	{
		//subscribe to global rhythm events
		Singleton<RhythmManager>.Instance.OnNoteStruck +=new RhythmEventHandler (NoteStruck);
		
		//Calc starting direction
		
		if(startingDirection == SquadDirection.forward)
		{
			direction = transform.forward;
		}
		else if(startingDirection == SquadDirection.backwards)
		{
			direction = transform.forward * -1;
		}
		else if(startingDirection == SquadDirection.right)
		{
			direction = transform.right;
		}
		else if(startingDirection == SquadDirection.left)
		{
			direction = (transform.right * -1);
		}
		
		
		// Kept as a list so dead members can be removed without changing the inspector array.
		squadList = new List<PatrollingGiantBehaviour>((PatrollingGiantBehaviour[])squad);
		foreach(PatrollingGiantBehaviour giant in squadList)
		{
			//Suscribe to deaths
			
			giant.GetComponent<Unit>().OnDeath +=new ActorEventHandler (SquadMemberDied);
			giant.SetDirection(startingDirection);
		}
	}
	
	/// <summary>
	/// An attack waits for the next note, and stop only acts while walking. A direction change
	/// reaches the giants only on the next idle-to-walking note.
	/// </summary>
	public void PropagateMessage(SquadMessage message)
	{
		if(message == SquadMessage.attack)
		{
			attackPending = true;
		}
		else if(message == SquadMessage.stop)
		{
			StopMoving();
		}
		else if (message == SquadMessage.goForward)
		{
			direction = transform.forward;
		}
		else if (message == SquadMessage.goBackwards)
		{
			direction = transform.forward * -1;
		}
	}
	 
	/// <summary>
	/// With no attack queued, notes alternate idle → walking → idle, so the squad walks every other
	/// beat. An attack queued during the attacking state is cleared on the next note without
	/// firing.
	/// </summary>
	private void NoteStruck(Notes note)
	{
		switch(currentState)
		{
			case SquadStates.idle:
				if(attackPending)
				{
					foreach(PatrollingGiantBehaviour giant in squadList)
					{
						giant.StartAttack();
					}
					
					attackPending = false;
					currentState = SquadStates.attacking;
				}
				else
				{
					currentState = SquadStates.walking;
					NotifyWalkingDir();
				}
				break;
			
			
			case SquadStates.walking:
				
				if(attackPending)
				{
					foreach(PatrollingGiantBehaviour giant in squadList)
					{
						giant.StartAttack();
					}
					
					attackPending = false;
					currentState = SquadStates.attacking;
				}
				else
				{
					StopMoving();
				}
				break;
			
			case SquadStates.attacking:
				//missed this one.
				attackPending = false;
				currentState = SquadStates.idle;
				break;
		}	
	}
	
	
	private void FixedUpdate()
	{
		switch(currentState)
		{
			case SquadStates.walking:
				MoveForward();
				break;
			
		}
	}
	
	private void MoveForward()
	{
		// Moves 0.01 × squadSpeed per physics step; the default of 7 gives 0.07, or 3.5 units per
		// second with a 0.02 s fixed step.
		transform.position += direction * 0.01f * squadSpeed;
	}
	
	
	private void StopMoving()
	{
		if(currentState == SquadStates.walking)
		{
			//Stop all movement
			currentState = SquadStates.idle;
			foreach(PatrollingGiantBehaviour giant in squadList)
			{
				giant.Stop();
			}
		}
	}
	
	/// <summary>
	/// Unsubscribes before destroying itself, so the rhythm manager stops calling NoteStruck on a
	/// removed object.
	/// </summary>
	private void SquadMemberDied(Actor actor)
	{
		squadList.Remove(actor.GetComponent<PatrollingGiantBehaviour>());
		
		//Destroy myself if squad is wiped
		if(squadList.Count == 0)
		{
			if(Singleton<RhythmManager>.Instance != null)
			{
				Singleton<RhythmManager>.Instance.OnNoteStruck -= NoteStruck;
			}
			
			Destroy(gameObject);
		}
	}
	
	private void NotifyWalkingDir()
	{
		// Compared against the current forward vector, so after a rotation, or for right or left
		// directions, no giant is told.
		if(direction == transform.forward)
		{
			foreach(PatrollingGiantBehaviour giant in squadList)
			{
				giant.SetDirection(SquadDirection.forward);
			}
		}
		else if(direction == transform.forward *-1)
		{
			foreach(PatrollingGiantBehaviour giant in squadList)
			{
				giant.SetDirection(SquadDirection.backwards);
			}
		}
	}
}
