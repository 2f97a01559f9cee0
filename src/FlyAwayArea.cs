/*
 * This trigger volume launches mobsters into the air and hands them back to normal movement when
 * they land. When an alive, non-defending "Mobster" enters, it turns off the mobster's flocking,
 * pushes its rigidbody away from the area and upward, and raises its drag. It then subscribes to
 * the unit's ground-hit event and switches the unit to the flyingAway state. On landing,
 * TargetHitGround undoes those changes and sets the unit to running.
 */
using UnityEngine;

public class FlyAwayArea : MonoBehaviour {
    
    const float PUSH_FORCE = 125f;
    const float PUSH_FORCE_Y = 400f;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Mobster")
        {
            GameObject targetTronco = other.gameObject;
            Actor targetActor = targetTronco.GetComponent<Actor>();
            // Defending units and destroyed units are ignored, so only live, unguarded mobsters
            // get launched.
            if(targetActor != null && !targetActor.unit.isDestroyed() && targetActor.unit.GetCurrentState() != targetActor.unit.unitStates.defending)
            {
                targetActor.flockingBehaviour.isActive = false;
                Vector3 dir = targetTronco.transform.position;
                Vector3 pushVerticalDir = (dir - transform.position);
                Vector3 effectDirection = new Vector3(pushVerticalDir.x, pushVerticalDir.y, pushVerticalDir.z);

                // The direction runs from the area's centre to the target and is normalized, so
                // the 125 push is the same size wherever the target enters. The 400 upward push is
                // applied on top of it.
                targetTronco.rigidbody.AddForce(effectDirection.normalized * PUSH_FORCE);
                targetTronco.rigidbody.AddForce(Vector3.up * PUSH_FORCE_Y);
                targetTronco.rigidbody.drag = 2f;
                // pongo este hit para poder sacarle el physics cuando va tocando el piso
                targetActor.unit.OnGroundHit += TargetHitGround;
                targetActor.unit.SetState(targetActor.unit.unitStates.flyingAway);
            }
        }
    }
    void TargetHitGround(Actor targetActor)
    {
        // Chequeo nulls
        if (targetActor != null)
        {
            // The handler unsubscribes before anything else, so it runs once per launch even when
            // the unit turns out to be dead.
            targetActor.unit.OnGroundHit -= TargetHitGround;

            // me fijo que no esté muerto
            if(!targetActor.unit.isDestroyed())
            {
                // lo mando a correr
                targetActor.unit.SetState(targetActor.unit.unitStates.running);
                targetActor.flockingBehaviour.isActive = true;
                targetActor.gameObject.rigidbody.drag = 0.1f;
                targetActor.unit.SetDragFromSpeed();
            }
        }
    }
}
