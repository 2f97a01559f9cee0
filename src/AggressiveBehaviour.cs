/*
 * Runs a chasing enemy that moves by pathfinding. A coroutine loop attacks the target when it is
 * close, or otherwise keeps moving toward it. Every few passes it searches for a new target and
 * hands that target's position to the movement component. A prop bumped into becomes a locked
 * target until its destroyed event fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class AggressiveBehaviour : AIBehaviour {
    //		VARIABLES
    private const float findNewTargetTime = 0.5f;

    private IDestructible target;
    private float elapsedTime = 0.0f;
    private Actor myActor;
	
	private MovementPathfinding myMovement;
	private bool targetLocked = false;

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

    //		FUNCTIONS

    void Start () {
        isActive = true;
        MyActor = GetComponent<Actor>();

		// The movement component is added at runtime, with a speed one tenth of the unit's speed.
		myMovement = gameObject.AddComponent<MovementPathfinding>();
		myMovement.SetSpeed(MyActor.unit.GetSpeed()* 0.1f);
        StartCoroutine("AggressiveBehaviourAI");
    }

    IEnumerator AggressiveBehaviourAI () {
        while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying) { 
            if (isActive && Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase) {

                // Measures the gap between the closest points of both colliders and attacks only
                // inside half the attack radius, so the enemy closes in further before attacking.
                if (target != null && 
					!target.isDestroyed() && 
					Vector3.Distance(this.collider.ClosestPointOnBounds(
						target.GetPos()), target.GetGameObject().collider.ClosestPointOnBounds(transform.position))
                    < MyActor.unit.GetAttackRadius() * 0.5f) {
                    Attack(target);
                } else {
					myMovement.MoveTowardsTarget();
                }

            }
			
			if (elapsedTime > findNewTargetTime){
				elapsedTime = 0.0f;
				IDestructible newTarget = MyActor.unit.FindTarget();
				if(newTarget != null)
				{
					// While locked onto a prop, search results do not replace the target, but a
					// search that finds nothing still clears the movement target and relinquishes
					// focus.
					if(!targetLocked)
					{
						target = newTarget;
						Util.SetSpriteOrientation(myActor, target.GetGameObject().transform.position - transform.position);
						myMovement.SetMovementTarget(target.GetGameObject().transform.position);
						FocusRequested();
					}
				}
				else
				{
					myMovement.SetMovementTarget(Constants.NULL_VECTOR);
					FocusRelinquished();
				}
			}
			
			float waitTime = UnityEngine.Random.Range(0.3f, 0.5f);
            elapsedTime += waitTime;
            yield return new WaitForSeconds(waitTime);
        }
    }

    void Attack (IDestructible target) {
        if (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
            // Setting idle first replaces the current state, so the attacking state is pushed onto
            // idle rather than onto running.
            MyActor.unit.SetState(MyActor.unit.unitStates.idle);
            MyActor.unit.SetTarget(target);
            MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
        }
    }
	
    void OnCollisionEnter (Collision collision) {
		if (((Component)collision.collider).gameObject.tag == "Prop" && MyActor != null && MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.attacking) {
			Prop prop = collision.gameObject.GetComponent<Prop>();
			// The subscription releases targetLocked when this prop is destroyed.
			prop.OnPropDestroyed += new PropEventHandler(PropDestroyed);
			MyActor.unit.SetTarget(prop);
			target = prop;
			targetLocked = true;
			MyActor.unit.PushState(MyActor.unit.unitStates.attacking);
		}
    }
	
	void PropDestroyed (Prop destroyedProp) {
		// Removal works with a new delegate because C# compares delegates by method and target.
		destroyedProp.OnPropDestroyed -= new PropEventHandler(PropDestroyed);
		targetLocked = false;
	}
}
