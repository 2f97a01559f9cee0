/*
 * Keeps the target on the unit itself and picks a melee or ranged attack by distance. A coroutine
 * waits 2 s per tick until the unit dies. While active and holding a target, it pushes attacking
 * under 1 unit and specialAttacking under 6. From the second tick on, each tick also rescans a 6
 * unit radius for non-stealthed Mobster or Leader units. It stores the pick through SetTarget and
 * requests or relinquishes focus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class RockThrower : AIBehaviour
{
    /// <summary>
    /// This exceeds findNewTargetTime, so elapsedTime reads 0 at the first check and 2 at every
    /// later one; a rescan runs on each tick from the second on.
    /// </summary>
    private const float waitTime = 2f;
    private const float findNewTargetTime = 0.5f;

    /// <summary>
    /// Both default to 6, so a freshly found unit is usually already within ranged reach at the
    /// next tick, measured centre to centre.
    /// </summary>
    public float rangeThreatRadius = 6f, rangeAttackRange = 6f;

    float meleeAttackRange = 1f;
    float maxVelocity = 4f;
    float chaseSpeed = 5000f;

    float elapsedTime = 0.0f;

    Actor myActor;

    void Start()
    {
        myActor = GetComponent<Actor>();
        StartCoroutine("RockThrowerAI");
    }

    System.Collections.IEnumerator RockThrowerAI()
    {
        while (myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
        {
            if (isActive && myActor.unit.GetTarget() != null)
            {
                float distanceToTarget = Vector3.Distance(myActor.unit.GetTarget().GetGameObject().transform.position, transform.position);

                // Melee is tested first, so a close target gets a normal attack rather than a
                // ranged one.
                if (distanceToTarget < meleeAttackRange)
                {
                    Attack();
                }
                else if (distanceToTarget < rangeAttackRange)
                {
                    RangeAttack();
                }
            }

            if (elapsedTime > findNewTargetTime)
            {
                FindTarget();
                elapsedTime = 0.0f;
            }

            elapsedTime += waitTime;
            yield return new WaitForSeconds(waitTime);
        }
    }

    private void MoveTowardsTarget()
    {
        if (myActor.unit.GetTarget() != null)
        {
            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
                myActor.unit.SetState(myActor.unit.unitStates.running);

            Vector3 direction = (myActor.unit.GetTarget().GetGameObject().transform.position - gameObject.transform.position);

            rigidbody.AddForce(direction.normalized * chaseSpeed, ForceMode.Force);

            if (rigidbody.velocity.magnitude > maxVelocity)
            {
                rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
            }
            //we reset the y axis velocity
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0f, rigidbody.velocity.z);
        }
        else
        {
            rigidbody.velocity *= 0.9f;
            if (rigidbody.velocity.magnitude < 0.1)
            {
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running)
                    myActor.unit.SetState(myActor.unit.unitStates.idle);
                rigidbody.velocity = new Vector3(0f, 0f, 0f);
            }

        }
    }

    private void FindTarget()
    {
        ArrayList targets = new ArrayList();
        Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, rangeThreatRadius);

        foreach (Collider col in cols)
        {
            if (col.gameObject.tag == "Mobster" || col.gameObject.tag == "Leader")
            {
                Unit target = col.gameObject.GetComponent<Unit>();
                if (!target.IsStealthModeActive())
                {
                    targets.Add(col.gameObject);
                }
            }
        }

        if (targets.Count > 0)
        {
            targets.Sort(new gameObjectDistanceComparer(transform.position));
            // The pick is stored on the unit, and the next tick's distance checks read it back
            // from there.
            myActor.unit.SetTarget(((GameObject)targets[0]).GetComponent<Unit>());
            FocusRequested();
        }
        else
        {
            // With the target cleared, the next tick skips both attack checks.
            myActor.unit.SetTarget(null);
            FocusRelinquished();
        }
    }

    private void Attack()
    {
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }

    private void RangeAttack()
    {

        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.specialAttacking)
        {
            myActor.unit.PushState(myActor.unit.unitStates.specialAttacking);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // A prop hit replaces the unit's target until the next rescan overwrites it with a unit or
        // null.
        if (collision.collider.gameObject.tag == "Prop" && myActor != null && myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }
}
