/*
 * Runs a patrol guard with its own four-state machine on top of the unit's states. While
 * patrolling, the coroutine does not move the guard; it only rescans for Mobster or Leader units
 * about every second tick of 0.3–0.5 s. A sighting records the position, freezes myAnimation,
 * enlarges the threat radius and vision area, and starts a velocity chase. Losing the target idles
 * the guard for over 3 s. It then walks back to the recorded spot and restores the animation
 * speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class PatrolmanBehaviour : AIBehaviour
{
    /// <summary>
    /// Growth factor on detection: with threatRadius 3, the radius becomes 4.5 while chasing and is
    /// divided back to 3 when the target is lost.
    /// </summary>
    private const float detectedAreaIncrease = 1.5f;
    private const float findNewTargetTime = 0.5f;
    private const float idleTimeMax = 3f;

    public bool attackOnlyLeader;
    public Animation myAnimation;
    /// <summary>
    /// Scaled by the same factor as threatRadius, so the vision area follows the detection range.
    /// </summary>
    public GameObject visionArea;

    public float maxVelocity = 2f;
    public float threatRadius = 3f;
    float attackRange = 1f;

    GameObject target;
    float elapsedTime = 0.0f;
    float idleTimer = 0.0f;    
    float defaultAnimSpeed;
    
    enum States
    {
        patrolling,
        attacking,
        returning,
        idle
    }
    /// <summary>
    /// Kept apart from the unit's own state stack; both are updated side by side.
    /// </summary>
    States currentState = States.patrolling;

    Vector3 lastPosInPatrol;

    Actor myActor;

    void Start()
    {
        myActor = GetComponent<Actor>();
        StartCoroutine("PatrolmanBehaviourAI");

        if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
            myActor.unit.SetState(myActor.unit.unitStates.running);

        foreach (AnimationState a in this.myAnimation)
        {
            // Clips start at speed 0.8, which PauseAnimation later saves as the speed to restore.
            a.speed = 0.8f;
        }

    }

    System.Collections.IEnumerator PatrolmanBehaviourAI()
    {
        while (myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying)
        {
            float waitTime = Random.Range(0.3f, 0.5f);

            if (isActive)
            {

                switch (currentState)
                {
                    case States.patrolling:
                        // Only FindTarget below can leave this state.
                        break;

                    case States.attacking:

                        MoveTowardsTarget();

                        if (target != null && Vector3.Distance(target.transform.position, transform.position) < attackRange)
                        {
                            Attack((IDestructible)target.GetComponent(typeof(IDestructible)));
                        }
                        break;

                    case States.returning:
                        MoveTowards(lastPosInPatrol);
                        // MoveTowards snaps onto the point once within 0.5 units (maxVelocity 2 ×
                        // 0.25), so this test passes in the same tick as the snap.
                        if (Vector3.Distance(transform.position, lastPosInPatrol) < 0.1f) {
                            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
                                myActor.unit.SetState(myActor.unit.unitStates.running);
                            currentState = States.patrolling;
                            ResumeAnimation();
                        }
                        break;

                    case States.idle:
                        // With waits of 0.3–0.5 s, the timer passes 3 after roughly 7 to 11 active
                        // ticks.
                        idleTimer += waitTime;
                        if (idleTimer > idleTimeMax)
                            currentState = States.returning;
                        break;
                }

                // elapsedTime grows even while inactive, so the first active tick after a pause
                // rescans at once.
                if (elapsedTime > findNewTargetTime)
                {
                    FindTarget();
                    elapsedTime = 0.0f;
                }
            }

            elapsedTime += waitTime;
            yield return new WaitForSeconds(waitTime);
        }
    }

    private void MoveTowardsTarget()
    {
        if (target != null)
        {
            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
                myActor.unit.SetState(myActor.unit.unitStates.running);

            Vector3 direction = (target.transform.position - gameObject.transform.position);

            rigidbody.velocity = direction.normalized * maxVelocity;
        }
        else
        {
            rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
        }

    }

    private void MoveTowards(Vector3 targetPosition)
    {
        // The threshold is a quarter second of travel at full speed, 0.5 units at maxVelocity 2.
        if (Vector3.Distance(transform.position, targetPosition) > maxVelocity * 0.25f)
        {
            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
                myActor.unit.SetState(myActor.unit.unitStates.running);

            Vector3 direction = (targetPosition - gameObject.transform.position);

            rigidbody.velocity = direction.normalized * maxVelocity;
        }
        else
        {
            rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
            // Placing the guard exactly on the point ends the approach, since a fixed-speed step
            // could otherwise carry it past.
            transform.position = targetPosition;
        }
    }

    private void FindTarget()
    {
        ArrayList targets = new ArrayList();
        Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, threatRadius);

        foreach (Collider col in cols)
        {
            if (col.gameObject.tag == "Mobster" || col.gameObject.tag == "Leader")
            {
                targets.Add(col.gameObject);
            }
        }

        if (targets.Count > 0)
        {
            targets.Sort(new gameObjectDistanceComparer(transform.position));
            target = (GameObject)targets[0];
            FocusRequested();

            // Only a chase that starts from patrolling records the return point and pauses the
            // animation; a chase resumed from returning or idle keeps the earlier point.
            if (currentState == States.patrolling)
            {
                lastPosInPatrol = transform.position;
                PauseAnimation();
                currentState = States.attacking;
                SoundManager.Instance.PlaySound("SFX_quest_completado", gameObject);
                // Radius and vision area grow on every entry into attacking and shrink on every
                // exit below, so repeated sightings stay balanced.
                threatRadius *= detectedAreaIncrease;
                visionArea.transform.localScale = new Vector3(visionArea.transform.localScale.x * detectedAreaIncrease, visionArea.transform.localScale.y * detectedAreaIncrease, visionArea.transform.localScale.z * detectedAreaIncrease);
            }
            else if (currentState == States.returning || currentState == States.idle)
            {
                currentState = States.attacking;
                SoundManager.Instance.PlaySound("SFX_quest_completado", gameObject);
                threatRadius *= detectedAreaIncrease;
                visionArea.transform.localScale = new Vector3(visionArea.transform.localScale.x * detectedAreaIncrease, visionArea.transform.localScale.y * detectedAreaIncrease, visionArea.transform.localScale.z * detectedAreaIncrease);
            }

        }
        else
        {
            target = null;
            FocusRelinquished();
            if (currentState == States.attacking)
            {
                // The unit is pushed to idle and the timer is reset, which starts the 3 s wait
                // before returning.
                myActor.unit.PushState(myActor.unit.unitStates.idle);
                // 1/1.5f is the reciprocal of detectedAreaIncrease and undoes the growth.
                threatRadius *= 1/1.5f;
                visionArea.transform.localScale = new Vector3(visionArea.transform.localScale.x * 1/detectedAreaIncrease, visionArea.transform.localScale.y * 1/detectedAreaIncrease, visionArea.transform.localScale.z * 1/detectedAreaIncrease);
                rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
                currentState = States.idle;
                idleTimer = 0.0f;
            }
        }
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

    #region private functions
    /// <summary>
    /// One field holds the saved speed, so ResumeAnimation restores the last clip's speed to every
    /// clip.
    /// </summary>
    private void PauseAnimation()
    {
        foreach (AnimationState a in this.myAnimation)
        {
            defaultAnimSpeed = a.speed;
            a.speed = 0;
        }
    }

    private void ResumeAnimation()
    {
        foreach (AnimationState a in this.myAnimation)
        {
            a.speed = defaultAnimSpeed;
        }
    }
    #endregion
}
