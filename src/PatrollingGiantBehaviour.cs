/*
 * Lets one squad member watch a small radius and steer the whole squad through its
 * SquadController. A coroutine rescans every 0.5 s until the unit dies. Any Mobster or Leader in
 * range becomes the target, and an attack message goes to the squad. StartAttack puts this unit
 * into attacking, against the held target if there is one. Collisions and trigger contact stop the
 * squad, and obstacles also reverse it. SetDirection and Stop adjust facing and running or idle
 * state without overriding an attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatrollingGiantBehaviour : AIBehaviour
{ 
    
    private const float findNewTargetTime = 0.5f;

    public int index = 0;
    public float threatRadius = 1f;
    /// <summary>
    /// Must be assigned, since every detection and collision reaction goes through it.
    /// </summary>
    public SquadController mySquadController;

    GameObject target;
    Actor myActor;
    SquadDirection myDirection;
    
    void Awake()
    {
        // Cached in Awake so it exists before any Start runs, in case other components call
        // SetDirection or Stop from their own Start.
        myActor = GetComponent<Actor>();
    }

    void Start()
    {
        StartCoroutine(PatrollingGiantBehaviourAI());
    }

    private IEnumerator PatrollingGiantBehaviourAI()
    {
        while (myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
        {
            FindTarget();
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void FindTarget()
    {
        ArrayList targets = new ArrayList();
        Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, threatRadius);

        foreach (Collider col in cols)
        {
            // Stealth is not checked here, so hidden units are still detected.
            if (col.gameObject.tag == "Mobster" || col.gameObject.tag == "Leader")
            {
                targets.Add(col.gameObject);
            }
        }

        if (targets.Count > 0)
        {
            targets.Sort(new gameObjectDistanceComparer(transform.position));
            target = (GameObject)targets[0];
            // The message is re-sent on every scan that still finds someone, so every 0.5 s while
            // a target stays in range.
            mySquadController.PropagateMessage(SquadMessage.attack);
        }
        else
        {
            target = null;
        }
    }

    public void StartAttack()
    {
        if (target != null)
        {
            Attack((IDestructible)target.GetComponent<Unit>());
        }
        else
        {
            // With no target, attacking is pushed without calling SetTarget, leaving whatever
            // target the unit already holds.
            Attack();
        }
    }

    private void Attack(IDestructible target)
    {
        // The dying check keeps a late StartAttack from pushing attacking onto a dying unit.
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking && myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
        {
            myActor.unit.SetTarget(target);
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }

    private void Attack()
    {
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking && myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
        {
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // Leader contact only stops the squad, while buildings, enemies and untagged objects that
        // carry a SquadController also reverse it.
        if (other.gameObject.tag == "Leader")
        {
            //Detenemos todos los squadies
            mySquadController.PropagateMessage(SquadMessage.stop);
        }
        else if (other.gameObject.tag == "Building" || other.gameObject.tag == "Enemy" )
        {
            //Detenemos todos los squadies
            mySquadController.PropagateMessage(SquadMessage.stop);
            //Iniciamos un movimiento en dirección contrari hacia el que estaba.
            if (myDirection == SquadDirection.forward)
            {
                mySquadController.PropagateMessage(SquadMessage.goBackwards);
            }
            else
            {
                mySquadController.PropagateMessage(SquadMessage.goForward);
            }
        }
        else if (other.gameObject.tag == "Untagged")
        {
            //Detenemos todos los squadies
            if (other.gameObject.GetComponent<SquadController>() != null)
            {
                mySquadController.PropagateMessage(SquadMessage.stop);
                //Iniciamos un movimiento en dirección contrari hacia el que estaba.
                if (myDirection == SquadDirection.forward)
                {
                    mySquadController.PropagateMessage(SquadMessage.goBackwards);
                }
                else
                {
                    mySquadController.PropagateMessage(SquadMessage.goForward);
                }
            }
        }
    }

    private void OnTriggerStay(Collider collider)
    {
        // Trigger stay repeats the stop message on every physics step while a leader stays inside.
        if (collider.gameObject.tag == "Leader")
        {
            //Detenemos todos los squadies
            mySquadController.PropagateMessage(SquadMessage.stop);
        }
    }
    public void SetDirection(SquadDirection direction)
    {
        myDirection = direction;

        // Backwards faces Left and any other direction faces Right; FlipX toggles only when the
        // facing actually changes.
        if (myDirection == SquadDirection.backwards)
        {
            if (myActor.unit.horizontalFacing == HorizontalFacingDirection.Right)
            {
                myActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Left);
                myActor.sprite.FlipX = !myActor.sprite.FlipX;
            }
        }
        else
        {
            if (myActor.unit.horizontalFacing == HorizontalFacingDirection.Left)
            {
                myActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Right);
                myActor.sprite.FlipX = !myActor.sprite.FlipX;
            }
        }

        // Running is set only outside attacking, so a direction change does not cancel an attack
        // in progress.
        if (myActor != null && myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.SetState(myActor.unit.unitStates.running);
        }
    }

    public void Stop()
    {
        if (myActor != null && myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.SetState(myActor.unit.unitStates.idle);
        }
    }
}
