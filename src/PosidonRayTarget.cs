/*
 * Holds an actor captive for a set time. Initizalize must be called first: it parents the actor to
 * the given object, makes it helpless, and freezes either its controller (leader) or its flocking
 * and physics. FixedUpdate nudges the actor outward. After TRAPPED_TIME it reparents the actor to
 * the mob holder and restores physics. A ground hit then deals fall damage and ends the effect;
 * otherwise it ends EXTRA_TIME later with movement restored.
 */
using UnityEngine;

public class PosidonRayTarget: MonoBehaviour {

    private const float FALL_DAMAGE = 20f;

    private Actor trappedActor;
    private Vector3 displacement;
    private float TRAPPED_TIME;
    private float elapsedTime;
    private bool trapped ;
    private float EXTRA_TIME = 0.75f;
    private Quaternion savedRotation;
    private bool isLeader;

    public void Initizalize(GameObject parentObject, float trappedTime, bool isLeader) {
        trappedActor = GetComponent<Actor>();
        TRAPPED_TIME = trappedTime;
        savedRotation = transform.rotation; 
        this.isLeader = isLeader;

        // The push points away from the parent object, with a random length from 0.1 to 0.25, and
        // FixedUpdate uses it up.
        displacement = (trappedActor.transform.position - parentObject.transform.position).normalized * Random.Range(0.1f,0.25f);

        trappedActor.unit.SetHelplessState();

        trapped = true; 

        if (isLeader) {
            TargetController controller = gameObject.GetComponent<TargetController>();
            controller.FreezeMovement();
        }
        else {
            trappedActor.flockingBehaviour.isActive = false;
            trappedActor.rigidbody.isKinematic = true;
        }

        trappedActor.transform.parent = parentObject.transform;
    }

    void LateUpdate() {
        if (trapped) {
            // LateUpdate runs after the other updates, so the rotation saved in Initizalize
            // overrides any turning while the actor is held.
            transform.rotation = savedRotation;
        }
    }

    void FixedUpdate() {
        // In FixedUpdate, Time.deltaTime reports the fixed step, so this counts physics time since
        // the start.
        elapsedTime += Time.deltaTime;

        // The step grows with elapsed time. At 0.02 s the actor moves 4% of the remaining push,
        // and the remainder shrinks to 96%. It stops once the length drops to 0.1.
        if (displacement.sqrMagnitude > 0.01f) {
            trappedActor.transform.position += displacement * elapsedTime * 2f;
            displacement -= displacement * elapsedTime * 2f;
        }

        if (elapsedTime >= TRAPPED_TIME) {
            // The trapped flag keeps the release step from running more than once, ahead of the
            // later timeout check.
            if(trapped) {
                trappedActor.transform.parent = Singleton<GameManager>.Instance.GetMob().GetMobHolder().transform;
                trapped = false;
                trappedActor.rigidbody.isKinematic = false;
                // The handler is subscribed only on release, so landings before TRAPPED_TIME are
                // ignored.
                trappedActor.unit.OnGroundHit += TargetHitGround;
            }
            else if (elapsedTime >= TRAPPED_TIME + EXTRA_TIME) { //If in air for longer than extra time, exit 
                if (isLeader) {
                    if (!trappedActor.unit.isDestroyed()) {
                        trappedActor.rigidbody.isKinematic = false;
                        TargetController controller = gameObject.GetComponent<TargetController>();
                        controller.UnFreezeMovement();
                    }
                }
                else {
                    trappedActor.flockingBehaviour.isActive = true;
                }
                // PopState is called only if the unit is still helpless, so any state pushed since
                // then is kept.
                if (trappedActor.unit.GetCurrentState() == trappedActor.unit.unitStates.helpless) {
                    trappedActor.unit.PopState();
                }
                trappedActor.unit.OnGroundHit -= TargetHitGround;
                Radical.RemoveComponent(gameObject, typeof(PosidonRayTarget));
            }
        }
    }

    void TargetHitGround(Actor targetActor) {
        if (targetActor != null) {
            // Unsubscribing first prevents a later landing from applying damage again.
            targetActor.unit.OnGroundHit -= TargetHitGround;
            if (trappedActor.unit.GetCurrentState() == trappedActor.unit.unitStates.helpless) {
                trappedActor.unit.PopState();
            }
            if (!targetActor.unit.isDestroyed()) {
                targetActor.unit.TakeDamage(null, FALL_DAMAGE, true);
            }
            Radical.RemoveComponent(gameObject, typeof(PosidonRayTarget));
        }
    }

}
