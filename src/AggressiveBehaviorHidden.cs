/*
 * Drives an enemy that starts hidden and lies still until it finds a target. A coroutine loops
 * until the unit is dying. Each pass it moves and attacks only once the enemy is revealed and the
 * game is in its action phase, and it looks for a new target on a slower timer. Finding the first
 * target reveals the enemy; touching a Prop makes it attack that prop at any time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class AggressiveBehaviorHidden : AIBehaviour {
    //      VARIABLES

    private float maxVelocity = 1.0f;

    private const float findNewTargetTime = 0.5f;

    private IDestructible target;
    float elapsedTime = 0.0f;
    private Actor myActor;
    private bool hidden = true;

    //      PROPERTIES

    private Actor MyActor {
        get {
            if (myActor == null)
                myActor = GetComponent<Actor>();
            return myActor;
        }
        set {
            myActor = value;
        }
    }

    //      FUNCTIONS

    void Start () {
        isActive = true;
        MyActor = GetComponent<Actor>();
        StartCoroutine("AggressiveBehaviorHiddenAI");

        // The hidden state pushed here is popped once, when the first target is found, and only if
        // it is still the current state.
        MyActor.unit.PushState(MyActor.unit.unitStates.hidden);
    }

    IEnumerator AggressiveBehaviorHiddenAI () {
        while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying) { 
            // While hidden, this block is skipped, so the enemy neither moves nor attacks, but
            // target searching below still runs.
            if (isActive && Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase && !hidden) {
                MoveTowardsTarget();

                if (target != null && !target.isDestroyed())
                {
                    // The distance is measured from the closest point on this collider's bounds to
                    // the target's centre, so large colliders reach the attack radius sooner.
                    float distanceToTarget = Vector3.Distance(this.collider.ClosestPointOnBounds(target.GetGameObject().transform.position), target.GetGameObject().transform.position);
                    if (distanceToTarget < MyActor.unit.GetAttackRadius()) {
                        Attack(target);
                    }
                }                    
            }
            
            // Random waits of 0.3–0.5 s are added after this check. From zero, pass 1 adds 0.35,
            // pass 2 sees 0.35 and adds 0.4, and pass 3 sees 0.75 and searches again. After that,
            // a search comes every second pass.
            if (elapsedTime > findNewTargetTime) {
                elapsedTime = 0.0f;
                target = MyActor.unit.FindTarget ();
                if (target != null)
                {
                    // Reveal runs only once: it sets the threat radius to 5, adds an enemy minimap
                    // marker, and leaves the hidden state.
                    if (hidden)
                    {
                        hidden = false;
                        MyActor.unit.SetThreatRadius(5.0f);
                        GlobalStuff.AddAndAdjustMiniMapMarker(gameObject, Singleton<GameManager>.Instance.prefabs.minimap.enemy);
                        if (MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.hidden)
                        {
                            MyActor.unit.PopState();
                        }
                    }
                    // Uses the backing field, which Start has already filled through MyActor.
                    Util.SetSpriteOrientation(myActor, target.GetGameObject().transform.position - transform.position);
                    FocusRequested();
                }
                else {
                    // Relinquishes focus on every search that finds nothing, even while still
                    // hidden.
                    FocusRelinquished();
                }
            }
            float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
            elapsedTime += waitTime;
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Steers straight at the target at maxVelocity (1.0), switching idle to running. Without a
    /// live target it zeroes the velocity and forces idle from any other state, so an attacking
    /// state set elsewhere would be replaced here.
    /// </summary>
    void MoveTowardsTarget () {
           if (target != null && !target.isDestroyed()) {

                if (MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle) 
                {
                    MyActor.unit.SetState(MyActor.unit.unitStates.running);
                }

                Vector3 vec = target.GetGameObject().transform.position - gameObject.transform.position;
                rigidbody.velocity = vec.normalized * maxVelocity;
           } else {
               rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
               if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.idle)
                     {
                         MyActor.unit.SetState(MyActor.unit.unitStates.idle);
                     }
           }
    }
	
    void Attack (IDestructible target) {
        // The guard keeps repeated calls during one attack from pushing the attacking state again.
        if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
            MyActor.unit.SetTarget(target);
            MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
        }
    }

    void OnCollisionEnter (Collision collision) {
		// Prop collisions trigger an attack even while hidden, because hidden is not checked here.
		if (((Component)collision.collider).gameObject.tag == "Prop" ) {
            if (MyActor != null && MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking)
            {
                MyActor.unit.SetTarget(collision.gameObject.GetComponent<Prop>());
                MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
            }
		}
    }
}
