/*
 * On touching a Mobster-tagged collider, calls CheckMorale on that object's Unit with a 25% chance
 * per collision.
 */
using UnityEngine;

public class AresAttackSphere : MonoBehaviour {

    const float CHECK_MORALE_CHANCE = 0.25f;

    private void OnCollisionEnter(Collision collision) {
        if(collision.collider.gameObject.tag == "Mobster") {
            if(Random.Range(0f, 1f) <= CHECK_MORALE_CHANCE) {
                collision.collider.gameObject.GetComponent<Unit>().CheckMorale();
            }
        }
    }
}
