/*
 * A fireball that plays a throw sound on spawn and damages any Mobster, Leader, Enemy or
 * Pedestrian it hits while moving faster than 0.5. It is destroyed on its first collision or after
 * five seconds, whichever comes first.
 */
using UnityEngine;
using System.Collections;

public class Fireball : MonoBehaviour {

    const float DAMAGE = 10;

    const float speedThreshold = 0.5f;

    const float timeToLive = 5;

    private void Start() {
        Singleton<SoundManager>.Instance.PlaySound("Enemies/firethrower/sfx_enemy_firethrower_throw", this.gameObject);
        StartCoroutine(LifeTime());
    }

    private void OnCollisionEnter(Collision collision) {
        if(rigidbody.velocity.magnitude > speedThreshold) {

            if(collision.collider.gameObject.tag == "Mobster" ||
               collision.collider.gameObject.tag == "Leader" ||
               collision.collider.gameObject.tag == "Enemy" ||
               collision.collider.gameObject.tag == "Pedestrian") {

                Singleton<SoundManager>.Instance.PlaySound("Enemies/firethrower/sfx_enemy_firethrower_hit", this.gameObject);
                collision.gameObject.GetComponent<Unit>().TakeDamage(null, DAMAGE, false);

            }
        }

        // This runs for every collision, including slow ones and untagged surfaces, so the
        // fireball never survives a contact.
        Destroy(this.gameObject);
    }

    private IEnumerator LifeTime() {
        yield return new WaitForSeconds(timeToLive);
        Destroy(this.gameObject);
    }

}
