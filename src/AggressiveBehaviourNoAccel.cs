/*
 * Drives an enemy that chases and attacks nearby units by setting its rigidbody velocity directly,
 * with no acceleration. Start launches a coroutine that ticks every 0.3–0.5 s until the unit is
 * dying. While the behaviour is active, each tick steers toward the current target and, inside
 * attack range, pushes an attacking state. About every second tick it rescans the threat radius
 * for tagged, non-stealthed units, then requests or gives up focus. Touching a prop also switches
 * the unit to attacking it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class AggressiveBehaviourNoAccel : AIBehaviour
{
    /// <summary>
    /// Accumulated wait must exceed this before a rescan, and one wait is at most 0.5. For example,
    /// 0.4 then 0.3 gives 0.7, so the rescan happens on the third tick.
    /// </summary>
    private const float findNewTargetTime = 0.5f;

    public bool attackOnlyLeader;

    public float maxVelocity = 2f;
    public float threatRadius = 3f;
    float attackRange = 1f;

    GameObject target;
    float elapsedTime = 0.0f;

    Actor myActor;

    void Start()
    {
        myActor = GetComponent<Actor>();
        StartCoroutine("AggressiveBehaviourNoAccelAI");
    }

    System.Collections.IEnumerator AggressiveBehaviourNoAccelAI()
    {
        while (myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
        {
            if (isActive) {
                MoveTowardsTarget();

                // Distance is measured between transform pivots, not collider edges.
                if (target != null && Vector3.Distance(target.transform.position, transform.position) < attackRange) {
                    Attack((IDestructible)target.GetComponent(typeof(IDestructible)));
                }
            }

            if (elapsedTime > findNewTargetTime)
            {
                FindTarget();
                elapsedTime = 0.0f;
            } 

            float waitTime = Random.Range(0.3f, 0.5f);
            elapsedTime += waitTime;
            yield return new WaitForSeconds(waitTime);
        }
    }

     private void MoveTowardsTarget()
    {
        if (target != null) {
            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
                myActor.unit.SetState(myActor.unit.unitStates.running);

            Vector3 direction = (target.transform.position - gameObject.transform.position);

            // Speed is always maxVelocity whatever the distance, and it includes any vertical part
            // of the offset.
            rigidbody.velocity = direction.normalized * maxVelocity;
        } else {
            rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
        }

    }

    private void FindTarget()
    {
        ArrayList targets = new ArrayList();
        Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, threatRadius);

        foreach (Collider col in cols)
        {
            if (attackOnlyLeader)
            {
                if (col.gameObject.tag == "Leader")
                {
                    Unit target = col.gameObject.GetComponent<Unit>();
                    // Stealthed units are skipped, so a hidden leader leaves the list empty and
                    // clears the target.
                    if (!target.IsStealthModeActive())
                    {
                        targets.Add(col.gameObject);
                    }
                }
            }
            else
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
        }

        if (targets.Count > 0)
        {
            // The list is sorted with a comparer seeded with this object's position, and the first
            // entry becomes the target.
            targets.Sort(new gameObjectDistanceComparer(transform.position));
            target = (GameObject) targets[0];
            FocusRequested();
        }
        else
        {
            target = null;
            FocusRelinquished();
        }
    }

    private void Attack(IDestructible target)
    {
        // The state guard stops repeated in-range ticks from pushing attacking again while it is
        // already current.
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.SetTarget(target);
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // myActor is checked because a collision can arrive before Start has cached it.
        if (collision.collider.gameObject.tag == "Prop" && myActor != null && myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }
}
