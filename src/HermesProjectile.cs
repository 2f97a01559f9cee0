/*
 * A lobbed projectile aimed at the mob leader. Start pushes it toward the leader and upward. Once
 * it starts falling, LateUpdate makes it kinematic and moves it toward the leader's current
 * position each frame. Unless Initialize marked it as an illusion, it damages a Mobster or Leader
 * it hits and plays an effect where it hits the Ground. Any collision destroys it, and LifeTime
 * destroys it after five seconds otherwise.
 */
using UnityEngine;
using System.Collections;

public class HermesProjectile : MonoBehaviour {
    const float DAMAGE = 10;
    const float TIME_TO_LIVE = 5;
    const float BASE_FIREBALL_FORCE = 1500;
    /// <summary>
    /// Scales the homing speed in LateUpdate relative to distanceToTarget.
    /// </summary>
    const float SPEED_MODIFIER = 2.5f;

    private bool isDropping;
    private float distanceToTarget;

    private bool isIllusion;

    public void Initialize(bool isIllusion) {
        this.isIllusion = isIllusion;
    }

    private void Start() {
        Singleton<SoundManager>.Instance.PlaySound("Enemies/firethrower/sfx_enemy_firethrower_throw", this.gameObject);

        Vector3 targetPosition = Singleton<GameManager>.Instance.GetMob().GetLeaderPos();

        Vector3 forceDirection = targetPosition - this.transform.position;
        float fireballForce = BASE_FIREBALL_FORCE;

        // The push toward the leader is half the base force, 750, along the normalized direction.
        // The upward push gets the full 1500, which makes the path an arc.
        this.rigidbody.AddForce( forceDirection.normalized * fireballForce * 0.5f);
        this.rigidbody.AddForce( Vector3.up * fireballForce);

        StartCoroutine(LifeTime());
    }

    private void LateUpdate() {
        // While velocity points downward, the distance to the leader is re-measured. The body is
        // also made kinematic so physics stops moving it.
        if(this.rigidbody.velocity.y < 0) {
            isDropping = true;
            distanceToTarget = Vector3.Distance(Singleton<GameManager>.Instance.GetMob().GetLeaderPos(), this.transform.position);
            this.rigidbody.isKinematic = true;
        }

        if(isDropping)    {

            // Once we've reached the ground, restore rigidbody
            if(Vector3.Distance(Singleton<GameManager>.Instance.GetMob().GetLeaderPos(), this.transform.position) < 0.1f) {
                // Within 0.1 units of the leader's position, physics is handed back so the
                // projectile can fall and collide.
                this.rigidbody.isKinematic = false;
            } else {
                Vector3 targetPosition = Singleton<GameManager>.Instance.GetMob().GetLeaderPos();
                // The step per frame is distanceToTarget × deltaTime × 2.5. At 10 units away it
                // moves at 25 units per second toward wherever the leader is now.
                this.transform.position += (targetPosition - this.transform.position).normalized * distanceToTarget * Time.deltaTime * SPEED_MODIFIER;
            }
        }
    }

    private void OnCollisionEnter(Collision collision) {
        if(isIllusion==false) {
            if(collision.collider.gameObject.tag == "Mobster" || collision.collider.gameObject.tag == "Leader") {
                Singleton<SoundManager>.Instance.PlaySound("Enemies/firethrower/sfx_enemy_firethrower_hit", this.gameObject);
                collision.gameObject.GetComponent<Unit>().TakeDamage(null, DAMAGE, false);
            }
            else if(collision.collider.gameObject.tag == "Ground") {

                Singleton<SoundManager>.Instance.PlaySound("Enemies/firethrower/sfx_enemy_firethrower_hit", this.gameObject);

                Singleton<EffectsManager>.Instance.PlayUnparentedEffect(
                    Singleton<GameManager>.Instance.prefabs.fxs.propDestruido,
                    collision.contacts[0].point,
                    0);
            }
        }

        // Illusions and misses are destroyed here too, so an illusion vanishes on contact without
        // damage or effect.
        Destroy(this.gameObject);
    }

    private IEnumerator LifeTime() {
        yield return new WaitForSeconds(TIME_TO_LIVE);
        Destroy(this.gameObject);
    }
}
