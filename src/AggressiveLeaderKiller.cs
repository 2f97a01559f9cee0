/*
 * Hunts units tagged Leader with force-based movement under a speed cap. Start launches a
 * coroutine that ticks every 0.3–0.5 s until the unit dies. While active, each tick pushes the
 * body toward the target and starts an attack inside attack range. About every second tick it
 * rescans an 8 unit radius for non-stealthed leaders, requesting focus on a match and
 * relinquishing it otherwise. Prop collisions switch the unit to attacking the prop.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class AggressiveLeaderKiller : AIBehaviour
{
    private const float findNewTargetTime = 0.5f;

    public float threatRadius = 8f;
    float attackRange = 1f;
    float maxVelocity = 4f;
    /// <summary>
    /// Force applied each tick toward the target; the speed is then clamped to maxVelocity.
    /// </summary>
    float chaseSpeed = 5000f;

    GameObject target;
    float elapsedTime = 0.0f;

    Actor myActor;

    void Start()
    {
        myActor = GetComponent<Actor>();
        StartCoroutine("AggressiveBehaviourAI");
    }

    System.Collections.IEnumerator AggressiveBehaviourAI()
    {
        while (myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
        {
            if (isActive) {
                MoveTowardsTarget();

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

            rigidbody.AddForce(direction.normalized * chaseSpeed, ForceMode.Force);

            if (rigidbody.velocity.magnitude > maxVelocity)
            {
                rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
            }

            //we reset the y axis velocity
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0f, rigidbody.velocity.z);
        } else {
            // Without a target, velocity decays by 10% per tick. From the 4 unit cap it drops
            // under 0.1 after 36 ticks, then it snaps to zero and running returns to idle.
            rigidbody.velocity *= 0.9f;
            if (rigidbody.velocity.magnitude < 0.1) {
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running)
                    myActor.unit.SetState(myActor.unit.unitStates.idle);
                rigidbody.velocity = new Vector3(0f, 0f, 0f);
            }

        }
    }

    private void FindTarget()
    {
        // Clearing first lets the check after the loop tell whether any leader qualified.
        target = null;
        Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, threatRadius);

        foreach (Collider col in cols)
        {

            if (col.gameObject.tag == "Leader")
            {
                // This local shadows the field, which is why the field is written as this.target
                // below.
                Unit target = col.gameObject.GetComponent<Unit>();
                if (!target.IsStealthModeActive())
                {
                    // Every qualifying leader overwrites the field, so the last one in the overlap
                    // results wins, and focus is requested once per match.
                    this.target = col.gameObject;
                    FocusRequested();
                }
            }   
        }

        if (target == null)
            FocusRelinquished();
    }

    private void Attack(IDestructible target)
    {
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.SetTarget(target);
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.tag == "Prop" && myActor != null && myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking)
        {
            myActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
            myActor.unit.PushState(myActor.unit.unitStates.attacking);
        }
    }
}
