/*
 * Runs a never-ending coroutine on the flock controller object, firing every 0.3–0.5 s. Once
 * inited is set, it applies the same impulse and speed clamps as a boid. It then zeroes the
 * velocity and local position, so the object stays pinned at its parent's origin.
 */
using System;
using System.Collections;
using UnityEngine;

public class FlockControllerFlocking : FlockingBehaviour {
    private void Start() {
        myActor = GetComponent<Actor>();

        StartCoroutine("BoidSteering");
    }

    private IEnumerator BoidSteering() {
        while (true) {
            if (inited) {
                rigidbody.velocity = rigidbody.velocity + Calc() * Time.deltaTime;

                // enforce minimum and maximum speeds for the boids
                float speed = (rigidbody.velocity).magnitude;
                if (speed > maxVelocity * maxVelocityAdjustment) {
                    rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity * maxVelocityAdjustment;
                } else if (speed < minVelocity) {
                    rigidbody.velocity = rigidbody.velocity.normalized * minVelocity;
                }

                // chaseeActor must be assigned before inited is set, because it is read on every
                // initialized pass.
                if (chaseeActor.unit.GetCurrentState() == chaseeActor.unit.unitStates.idle && !Singleton<GameManager>.Instance.GetTargetController().moving) {
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.angularVelocity = Vector3.zero;
                }

                // Overrides every velocity change above in the same pass, so only this reset takes
                // effect.
                rigidbody.velocity = new Vector3(0,0,0);
                transform.localPosition = new Vector3(0, 0, 0);
            }

            float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Always returns a zero impulse, so adding it leaves the velocity unchanged.
    /// </summary>
    private Vector3 Calc() {
        Vector3 impulse;
        impulse = Vector3.zero;

        return impulse;
    }

    public override void SetController(GameObject theController, Players player) { }

    /// <summary>
    /// Clearing inited stops the pinning until the controller is initialized again.
    /// </summary>
    public override void ResetController() {
        Controller = null;
        chasee = null;
        inited = false;
    }
}
