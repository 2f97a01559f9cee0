/*
 * Steers one boid with a coroutine that runs until its unit enters the dying state. Each pass
 * happens only while the boid is initialized and active. It applies the steering impulse, clamps
 * the speed, stops an idle boid and updates the sprite's horizontal and vertical facing, flipping
 * any carried item too. It also restarts the run animation on a vertical turn and moves idle units
 * to running. SetAttraction pushes the boid toward or away from the mob's chasee.
 */
using System;
using System.Collections;
using UnityEngine;

public class BoidFlocking : FlockingBehaviour {
    private void Start() {
        // myActor must be set before the coroutine starts, because every pass reads its unit
        // state.
        myActor = GetComponent<Actor>();

        isActive = true;

        // Started by name, so it can also be stopped by name.
        StartCoroutine("BoidSteering");
    }

    private IEnumerator BoidSteering() {
        // The dying state is checked only once per pass, so a boid that starts dying during the
        // wait finishes that wait first.
        while (myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying) {
            if (inited && isActive) {
                // Calc returns Vector3.zero, so this adds nothing. Speed changes here come only
                // from the clamps below, and from forces such as SetAttraction.
                rigidbody.velocity = rigidbody.velocity + Calc() * Time.deltaTime;

                // enforce minimum and maximum speeds for the boids
                float speed = (rigidbody.velocity).magnitude;
                // The cap is maxVelocity times the adjustment; for example, 10 × 1.5 = 15, so a
                // speed of 20 is scaled down to 15. A zero velocity normalizes to zero, so the
                // minimum-speed branch cannot restart a stopped boid.
                if (speed > maxVelocity * maxVelocityAdjustment) {
                    rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity * maxVelocityAdjustment;
                } else if (speed < minVelocity) {
                    rigidbody.velocity = rigidbody.velocity.normalized * minVelocity;
                }

                // Runs after clamping, so an idle boid ends the pass fully stopped despite
                // minVelocity.
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle) {
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.angularVelocity = Vector3.zero;
                }

                // Facing is frozen while attacking. Each flip toggles the sprite and any carried
                // item together so the item stays on the correct side. An x velocity of exactly 0
                // keeps the current facing.
                if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.attacking) {
                    if ((rigidbody.velocity.x > 0) && (myActor.unit.horizontalFacing == HorizontalFacingDirection.Left)) {
                        myActor.sprite.FlipX = !myActor.sprite.FlipX;
                        Slave s = myActor.unit.GetComponent<Slave>();
                        if (s != null && s.IsCarryingItem()) {
                            s.FlipItem();
                        }
                        myActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Right);
                    } else if ((rigidbody.velocity.x < 0) && (myActor.unit.horizontalFacing == HorizontalFacingDirection.Right)) {
                        myActor.sprite.FlipX = !myActor.sprite.FlipX;
                        Slave s = myActor.unit.GetComponent<Slave>();
                        if (s != null && s.IsCarryingItem()) {
                            s.FlipItem();
                        }
                        myActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Left);
                    }
                }

                //verticalFacing
                bool dirChange = false;
                // Only for units that have a back-running clip; each branch fires only when the
                // facing differs from the direction of travel.
                if ((rigidbody.velocity.z <= 0) && (myActor.unit.verticalFacing == VerticalFacingDirection.Back) && myActor.unit.HasAnim(UnitAnimationClip.CORRE_ATRAS)) {
                    myActor.sprite.FlipX = !myActor.sprite.FlipX;
                    Slave s = myActor.unit.GetComponent<Slave>();
                    if (s != null && s.IsCarryingItem()) {
                        s.FlipItem();
                    }
                    myActor.unit.SetVerticalFacing(VerticalFacingDirection.Front);
                    dirChange = true;
                } else if ((rigidbody.velocity.z > 0) && (myActor.unit.verticalFacing == VerticalFacingDirection.Front) && myActor.unit.HasAnim(UnitAnimationClip.CORRE_ATRAS)) {
                    myActor.sprite.FlipX = !myActor.sprite.FlipX;
                    Slave s = myActor.unit.GetComponent<Slave>();
                    if (s != null && s.IsCarryingItem()) {
                        s.FlipItem();
                    }
                    myActor.unit.SetVerticalFacing(VerticalFacingDirection.Back);
                    dirChange = true;
                }

                // The run clip is replayed only on a vertical turn while running. Carrying slaves
                // always use the item clip, whichever way they face.
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running && dirChange) {
                    Slave s = myActor.unit.GetComponent<Slave>();
                    if (s != null && s.IsCarryingItem()) {
                        myActor.unit.PlayAnim(UnitAnimationClip.CORRE_ITEM);
                    } else {
                        myActor.unit.PlayAnimFacing(UnitAnimationClip.CORRE, UnitAnimationClip.CORRE_ATRAS);
                    }
                }

                // An idle boid is switched to running in the same pass that zeroed its velocity.
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle) {
                    myActor.unit.SetState(myActor.unit.unitStates.running);
                } else if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running) {
                }
            }

            // The random 0.05–0.1 s interval keeps boids from all steering on the same frame.
            float waitTime = UnityEngine.Random.Range(0.05f, 0.1f);
            yield return new WaitForSeconds(waitTime);
        }
    }

    private Vector3 Calc() {
        Vector3 impulse = Vector3.zero;

        return impulse;
    }

    public override void SetController(GameObject theController, Players player) { }

    /// <summary>
    /// Clearing inited halts steering until the boid is initialized again, while the coroutine
    /// keeps looping.
    /// </summary>
    public override void ResetController() {
        Controller = null;
        chasee = null;
        inited = false;
    }

    /// <summary>
    /// Uses the mob's chasee position, not chaseeGO. When newValue exceeds attractionFactor, it
    /// pulls toward the chasee with force 200 × distance. Otherwise it pushes away with force 2 /
    /// distance when farther than 1, and 200 when closer. At distance 5 that gives a pull of 1000
    /// or a push of 0.4.
    /// </summary>
    public override void SetAttraction(float newValue) {
		float distance = Vector3.Distance(Singleton<GameManager>.Instance.GetMob().GetChaseePos(), transform.position);
        float factor = distance > 1.0f ? 1.0f / (distance * 200.0f) : 1.0f;
        if (newValue > attractionFactor) {
            Vector3 attraction = Singleton<GameManager>.Instance.GetMob().GetChaseePos() - transform.position;
            factor = distance;
            gameObject.rigidbody.AddForce(attraction.normalized * 200.0f * factor);
        } else {
            Vector3 attraction = transform.position - Singleton<GameManager>.Instance.GetMob().GetChaseePos();
            factor = distance > 1.0f ? 1.0f / (distance * 100.0f) : 1.0f;
            gameObject.rigidbody.AddForce(attraction.normalized * 200.0f * factor);
        }
        attractionFactor = newValue;
	}
}
