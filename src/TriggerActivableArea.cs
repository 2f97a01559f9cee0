/*
 * On the leader's entry, calls Activate on every listed Activable and Activate(false) on every
 * listed Unit. With triggerOnce set this happens only on the first entry; otherwise it happens on
 * each entry.
 */
using UnityEngine;

public class TriggerActivableArea : MonoBehaviour {
    public Activable[] activablesToActivate;
    public Unit[] unitsToActivate;

    private bool hasBeenTriggered;

    public bool triggerOnce = true;

    private void OnTriggerEnter(Collider other) {
        if(triggerOnce && hasBeenTriggered){
            return;
        }

        if(other.gameObject.tag == "Leader") {
            foreach (Activable activable in activablesToActivate) {
                activable.Activate();
            }
            foreach (Unit unit in unitsToActivate) {
                unit.Activate(false);
            }

            hasBeenTriggered = true;
        }
    }
}
