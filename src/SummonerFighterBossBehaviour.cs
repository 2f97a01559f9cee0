/*
 * Boss AI with its own state stack, kept separately from the unit's states. Activate starts a
 * coroutine that ticks every 0.3–0.5 s until the unit is dying. It waits 9 s while inactive, then
 * finds a target and chases it. While chasing it rolls a random action every 1.5–3 s: a close area
 * attack, a wider special attack, or a summon. Attack states do nothing until the unit's finish
 * events push Initial, which restarts the target search.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (Rigidbody))] 
public class SummonerFighterBossBehaviour : AIBehaviour
{
	public enum State
	{
		Initial,
		Moving,
		Attacking,
		Spawning,
		SPAttacking,
		Inactive
	};
	
	private const float targetChecktime = 1.0f;
	private const int maxMinionCount = 0;
	
	public float targetSearchRadius = 6.0f;
	public float threatRadius = 0.25f;
	public float spAttackthreatRadius = 4.0f;
	private float chaseSpeed = 50000.0f;

	private float actionMinTime = 1.5f;
	private float actionMaxTime = 3.0f;
	private float normalAttackChance = 0.5f;
	private float spAttackChance = 0.3f;
	private float spawnChance = 0.2f;
	
	/// <summary>
	/// The stack holds boss states, and currentState always mirrors its top after PushState,
	/// PopState or SetState.
	/// </summary>
	private Stack<State> stateStack = new Stack<State>();
	private State currentState = State.Inactive;
	
	private Actor mainTarget;
	private ParticleSystem movementFX;
	
	private float actionChecktime;
	private float elapsedTime;
	private int minionCount;
	private int initialMinionCount;
	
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
	
	public void PushState(State newState)
	{
		stateStack.Push(newState);
		currentState = newState;
	}
	
	public State PopState()
	{
		currentState = stateStack.Pop();
		return currentState;
	}
	
	/// <summary>
	/// Replaces the whole stack with the single new state.
	/// </summary>
	public void SetState(State newState)
	{
		currentState = newState;
		stateStack.Clear();
		stateStack.Push(newState);
	}
	
	public State GetCurrentState()
	{ 
		return currentState;
	}
	
	private void Start()
	{
		MyActor = GetComponent<Actor>();
	}
	
	/// <summary>
	/// The AI loop only runs after Activate; Start only caches the Actor.
	/// </summary>
	public override void Activate()
	{
		StartCoroutine("SummonerFighterBossBehaviourAI");
		
		for(int i = 0; i < initialMinionCount; i++)
		{
			Summon();
		}
	}

	private IEnumerator SummonerFighterBossBehaviourAI()
	{
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying)
		{
			switch (currentState)
			{
				case State.Moving:
					MoveTowardsTarget();
					// elapsedTime is never reset, so once it passes 1 s the target is refreshed on
					// every Moving tick.
					if(elapsedTime > targetChecktime)
					{
						GetClosestTarget();
					}
					if(elapsedTime > actionChecktime)
					{
						PerformAction();
						// The next action is scheduled a random 1.5–3 s ahead; for example, at
						// elapsed 4.2 with a roll of 2.0 it comes at 6.2.
						actionChecktime = elapsedTime + UnityEngine.Random.Range(actionMinTime, actionMaxTime);
					}
				break;
				
				case State.Attacking:
				case State.Spawning:
				case State.SPAttacking:
						
				break;
				
				// Initial stays in place until a Mobster or Leader is found within
				// targetSearchRadius.
				case State.Initial:
					GetClosestTarget();
				if(mainTarget != null)
				{
					PushState(State.Moving);
				}
				break;
				
				case State.Inactive:
					// This inactive state holds until the accumulated tick time passes 9 s.
					if(elapsedTime > 9f)
					{
						SetState(State.Initial);
					}
				break;
			}
			
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
			elapsedTime += waitTime;
			
			yield return new WaitForSeconds(waitTime);	
		}
	}
	
	private void MoveTowardsTarget()
	{
		if(mainTarget != null)
		{
			// Within threatRadius (0.25) the boss halts, goes idle and removes its movement
			// effect.
			if(Vector3.Distance(transform.position, mainTarget.transform.position) < threatRadius)
			{
				this.rigidbody.velocity = Vector3.zero;
				if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
				{
					MyActor.unit.SetState(MyActor.unit.unitStates.idle);
					if (movementFX != null)
					{
						Destroy(movementFX.gameObject);
					}
				}
			}
			else
			{
				Vector3 direction = mainTarget.transform.position - gameObject.transform.position;
				rigidbody.AddForce(direction.normalized*chaseSpeed, ForceMode.Force);
				if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.running)
				{
					MyActor.unit.SetState(MyActor.unit.unitStates.running);
					// The movement effect starts only on the switch into running, so only one is
					// created per run.
					Singleton<EffectsManager>.Instance.PlayEffect(out movementFX, Singleton<GameManager>.Instance.prefabs.fxs.diosDesplazamiento, gameObject, 0.0f, true);
				}
			}
		}
		else
		{
			// Without a target, speed decays by 10% per tick; from 1.0 it falls below 0.1 after 22
			// ticks (0.9^22 ≈ 0.098) and is then zeroed.
			rigidbody.velocity *= 0.9f;
			if(rigidbody.velocity.magnitude < 0.1)
			{
				rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}
	}
	
	/// <summary>
	/// The roll picks a branch by cumulative chance: below 0.5 a normal attack, below 0.8 a special
	/// attack, otherwise a summon; for example, 0.65 chooses the special attack.
	/// </summary>
	private void PerformAction()
	{
		float rand = UnityEngine.Random.Range(0.0f, 1.0f);
		if(rand < normalAttackChance)
		{
			this.MyActor.unit.FindAreaAttackTargets(threatRadius);
			// An attack only starts if the area search found at least one target.
			if(this.MyActor.unit.GetAreaAttackTargetCount() > 0)
			{
				Attack();
			}
		}
		else if(rand < normalAttackChance + spAttackChance)
		{
			this.MyActor.unit.FindAreaAttackTargets(spAttackthreatRadius);
			if(this.MyActor.unit.GetAreaAttackTargetCount() > 0)
			{
				SpecialAttack();
			}
		}
		else if(rand < normalAttackChance + spAttackChance + spawnChance && minionCount < maxMinionCount)
		{
			Summon();
		}
		// The movement effect is removed after every action roll, whether or not an action
		// started.
		if (movementFX != null)
		{
			Destroy(movementFX.gameObject);
		}
	}

	private void TargetDied(Actor target)
	{
		mainTarget = null;
		GetClosestTarget();
	}
	
	/// <summary>
	/// mainTarget ends up as the last Mobster or Leader in the overlap results, and if none is
	/// found the previous mainTarget is kept.
	/// </summary>
	private void GetClosestTarget()
	{
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, targetSearchRadius);
		foreach (Collider hitCollider in hitColliders)
		{
			if (hitCollider.gameObject.tag == "Mobster" || hitCollider.gameObject.tag == "Leader")
			{
				mainTarget = hitCollider.gameObject.GetComponent<Actor>();
			}
		}
	}
	
	/// <summary>
	/// Pushes Attacking on both the boss and unit stacks and subscribes to the unit's finish event
	/// only when the unit is not already attacking.
	/// </summary>
	private void Attack()
	{
		if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking)
		{
			PushState(State.Attacking);
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
			MyActor.unit.OnAttackFinished += AttackFinished;
		}
	}
	
	private void SpecialAttack()
	{ 
		if(MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.specialAttacking)
		{
			PushState(State.SPAttacking);
			MyActor.unit.PushState(MyActor.unit.unitStates.specialAttacking);
			MyActor.unit.OnSpecialAttackFinished += SpecialAttackFinished;
		}
	}
	
	/// <summary>
	/// The handler unsubscribes itself, so each subscription fires once; pushing Initial makes the
	/// loop search for a target again.
	/// </summary>
	private void AttackFinished()
	{
		MyActor.unit.OnAttackFinished -= AttackFinished;
		actionChecktime = elapsedTime + UnityEngine.Random.Range(actionMinTime, actionMaxTime);
		PushState(State.Initial);
	}
	
	private void SpecialAttackFinished(int index)
	{
		MyActor.unit.OnSpecialAttackFinished -= SpecialAttackFinished;
		actionChecktime = elapsedTime + UnityEngine.Random.Range(actionMinTime, actionMaxTime);
		PushState(State.Initial);
	}
	
	private void Summon()
	{
	}

	/// <summary>
	/// Touching a Prop, or a Building that is not indestructible, while not attacking makes that
	/// object the only area attack target and starts an attack.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.gameObject.tag == "Prop" || collision.collider.gameObject.tag == "Building")
		{
			if(MyActor != null && MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking)
			{
				if(collision.collider.gameObject.tag == "Prop")
				{
					MyActor.unit.SetTargetsForAreaAttack(new IDestructible[] {collision.gameObject.GetComponent<Prop>()});
					Attack();
				}
				if(collision.collider.gameObject.tag == "Building")
				{
					Building building = collision.gameObject.GetComponent<Building>();
					if(!building.IsIndestructible())
					{
						MyActor.unit.SetTargetsForAreaAttack(new IDestructible[] {building});
						Attack();
					}
				}
			}
		}
	}
}
