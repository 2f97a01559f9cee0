/*
 * Chases and attacks whatever the unit's own FindTarget returns, moving by force under a speed
 * cap, and it has no isActive check. A coroutine ticks every 0.3–0.5 s until the unit dies. Each
 * tick steers toward a live target and attacks within 1 unit. About every second tick it refreshes
 * the target and turns the sprite toward it. With no live target, the body coasts to a stop and
 * returns to idle. Prop collisions switch the unit to attacking the prop.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class GuardBehaviour : AIBehaviour
{
    private const float findNewTargetTime = 0.5f;

    public float threatRadius = 3f;
    float attackRange = 1f;
    float maxVelocity = 4f;
    float chaseSpeed = 4000f;

    IDestructible target;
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
            MoveTowardsTarget();
            
            // isDestroyed is checked so a destroyed target that is still referenced is neither
            // chased nor attacked until the next refresh replaces it.
            if (target != null && !target.isDestroyed() && Vector3.Distance(target.GetGameObject().transform.position, transform.position) < attackRange)
            {
                Attack(target);
            }

            if (elapsedTime > findNewTargetTime)
            {
                elapsedTime = 0.0f;
                target = myActor.unit.FindTarget();

                if(target != null)
                    SetSpriteOrientation(target.GetGameObject().transform.position-transform.position);
            }
            
            float waitTime = Random.Range(0.3f, 0.5f);
            elapsedTime += waitTime;
            yield return new WaitForSeconds(waitTime);
        }
    }

    private void MoveTowardsTarget()
    {
        if (target != null && !target.isDestroyed())
        {
            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
                myActor.unit.SetState(myActor.unit.unitStates.running);

            Vector3 direction = (target.GetGameObject().transform.position - gameObject.transform.position);

            rigidbody.AddForce(direction.normalized * chaseSpeed, ForceMode.Force);

            // The clamp is applied before y is zeroed, so the horizontal speed ends at most 4 and
            // is lower if part of the velocity was vertical.
            if (rigidbody.velocity.magnitude > maxVelocity)
            {
                rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
            }
            //we reset the y axis velocity
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0f, rigidbody.velocity.z);
        }
        else
        {
            // Coasting loses 10% per tick; at the 4 unit cap it takes 36 ticks to fall under 0.1
            // and snap to rest.
            rigidbody.velocity *= 0.9f;
            if (rigidbody.velocity.magnitude < 0.1)
            {
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running)
                    myActor.unit.SetState(myActor.unit.unitStates.idle);
                rigidbody.velocity = new Vector3(0f, 0f, 0f);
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

    /// <summary>
    /// Every recorded facing change, horizontal or vertical, toggles FlipX once, so the flip
    /// follows the count of changes, not one fixed direction. For example, a target at x &gt; 0
    /// while facing Left toggles FlipX and records Right, and x == 0 changes nothing.
    /// </summary>
    private void SetSpriteOrientation(Vector3 targetDir)
    {
        //flip horizontal
        if (targetDir.x > 0 && myActor.unit.horizontalFacing == HorizontalFacingDirection.Left)
        {
            myActor.sprite.FlipX = !myActor.sprite.FlipX;
            myActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Right);
        }
        else if (targetDir.x < 0 && myActor.unit.horizontalFacing == HorizontalFacingDirection.Right)
        {
            myActor.sprite.FlipX = !myActor.sprite.FlipX;
            myActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Left);
        }

        //if has back, flip layers and set state
        if (myActor.unit.HasAnim(UnitAnimationClip.CORRE_ATRAS))
        {
            bool verticalChangeDone = false;

            //flip vertical
            if (targetDir.z <= 0 && myActor.unit.verticalFacing == VerticalFacingDirection.Back)
            {
                myActor.sprite.FlipX = !myActor.sprite.FlipX;
                myActor.unit.SetVerticalFacing(VerticalFacingDirection.Front);
                verticalChangeDone = true;
            }
            else if (targetDir.z > 0 && myActor.unit.verticalFacing == VerticalFacingDirection.Front)
            {
                myActor.sprite.FlipX = !myActor.sprite.FlipX;
                myActor.unit.SetVerticalFacing(VerticalFacingDirection.Back);
                verticalChangeDone = true;
            }

            //force animation change
            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running && verticalChangeDone)
                myActor.unit.PlayAnimFacing(UnitAnimationClip.CORRE, UnitAnimationClip.CORRE_ATRAS);
        }
    }
}
