/*
 * Holds the shared speed limits, chasee references and controller link for boid and
 * flock-controller steering. Subclasses run the steering themselves. The base supplies
 * SetAttraction, the max-speed multiplier and CustomClone.
 */
using UnityEngine;

public class FlockingBehaviour : MonoBehaviour {
    public GameObject Controller;

    public bool isActive;
    
    protected bool inited;

    protected float minVelocity;
    protected float maxVelocity;
    /// <summary>
    /// A multiplier on maxVelocity; the default of 1 leaves the cap unchanged.
    /// </summary>
    protected float maxVelocityAdjustment = 1.0f;
    protected float randomness;

	public IChasee chasee = null;
    public GameObject chaseeGO;
    public Actor chaseeActor;
    protected float clumping;
    /// <summary>
    /// SetAttraction compares each new value against this one, starting from 10.
    /// </summary>
    protected float attractionFactor = 10.0f;
    protected Actor myActor;
    protected Players myPlayer;

    public virtual void SetController(GameObject theController, Players player) { }

    public virtual void ResetController() { }

    public void SetMaxVelocityAdjustment(float velocityAdjustment) {
        maxVelocityAdjustment = velocityAdjustment;
    }

    /// <summary>
    /// Pushes with a fixed force of 200 toward chaseeGO when the value rises, and away from it
    /// otherwise, then stores the value. chaseeGO must be set first.
    /// </summary>
    public virtual void SetAttraction(float newValue) {
        if (newValue > attractionFactor) {
            Vector3 attraction = chaseeGO.transform.position - transform.position;
            gameObject.rigidbody.AddForce(attraction.normalized * 200.0f);
        } else {
            Vector3 attraction = transform.position - chaseeGO.transform.position;
            gameObject.rigidbody.AddForce(attraction.normalized * 200.0f);
        }
        attractionFactor = newValue;
    }

    /// <summary>
    /// Copies the controller, owner and tuning values but leaves inited false and skips the chasee
    /// fields, so a clone stays inactive until set up again.
    /// </summary>
    public void CustomClone(FlockingBehaviour flockingBehaviourToClone) {
        Controller = flockingBehaviourToClone.Controller;
        myPlayer = flockingBehaviourToClone.myPlayer;
        inited = false;
        minVelocity = flockingBehaviourToClone.minVelocity;
        maxVelocity = flockingBehaviourToClone.maxVelocity;
        maxVelocityAdjustment = flockingBehaviourToClone.maxVelocityAdjustment;
        randomness = flockingBehaviourToClone.randomness;
        clumping = flockingBehaviourToClone.clumping;
    }

    public void SetTarget(GameObject target) {
    }
}
