/*
 * An arrow that copies the leader's x and z each frame until its first counted collision, so it
 * drops straight onto the leader. It deals 99999 damage to a Prop or the Leader it hits while
 * moving, and sticks in buildings and the ground. Unlike ApolloArrow it ignores other unit tags
 * and plays no sounds. It also stops handling collisions once damageDealt reaches the threshold.
 * The same timed fade removes it after five seconds.
 */
using UnityEngine;
using System.Collections;

public class LeaderKillerArrow : Projectile {

    /// <summary>
    /// A single hit adds 99999, far above the threshold of 60, so any damaging hit ends with the
    /// smoke effect and removal.
    /// </summary>
    private float damage = 99999;
    private const float damageDealtThreshold = 60;

    private const float speedThreshold = 0.1f;

    private float damageDealt;

    private const float timeToLive = 5;
    private const float fadeInterval = 10;
    private const float fadeoutTime = 1;

    public tk2dSprite arrowSprite;
    public string stuckSpriteName;

    private Material material;

    /// <summary>
    /// Set by the first fast collision; from then on Update stops pinning the arrow above the
    /// leader.
    /// </summary>
    private bool hasCollided;

    private void Awake() {
        material = new Material(Singleton<GameManager>.Instance.prefabs.fadeOutMaterial);
        material.mainTexture = arrowSprite.renderer.material.mainTexture;
    }

    private void Start() {
        StartCoroutine(FadeOut());
    }

    private void Update() {
        if(!hasCollided) {
            Vector3 pos = transform.position;
            // Only y is kept from the arrow's own position, so its fall is still driven by physics
            // while x and z follow the leader.
            pos = new Vector3(Singleton<GameManager>.Instance.GetMob().GetLeaderPos().x, pos.y, Singleton<GameManager>.Instance.GetMob().GetLeaderPos().z); 
            transform.position = pos;
        }
    }

    private void OnCollisionEnter(Collision collision) {
        // The damageDealt check means contacts during the delayed destroy that follows a kill deal
        // no further damage.
        if(rigidbody.velocity.magnitude > speedThreshold && damageDealt < damageDealtThreshold) {
            hasCollided = true;

            if(collision.collider.gameObject.tag == "Prop") {
                collision.gameObject.GetComponent<Prop>().TakeDamage(null, damage, false);
                damageDealt += damage;

            } else if(collision.collider.gameObject.tag == "Leader") {
                float damageTaken;
                collision.gameObject.GetComponent<Unit>().TakeDamage(null, damage, out damageTaken, false);
                Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeWeak);
                damageDealt += damage;

            } else if(collision.collider.gameObject.tag == "Building") {
                arrowSprite.SetSprite(stuckSpriteName);

                // If we collide with a building, we'll leave a smoke effect and we will be removed
                float destroyEffectLength =
                    Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido, this.gameObject);

                // Let the garbage collector know that we just died
                TodayIWasDestroyed(this.gameObject);

                Destroy(gameObject, destroyEffectLength);

            } else if(collision.collider.gameObject.tag == "Ground") {
                arrowSprite.SetSprite(stuckSpriteName);
            }

            if(damageDealt >= damageDealtThreshold) {

                // If we've reached damage, leave a smoke effect and destroy arrow
                float destroyEffectLength =
                    Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido, this.gameObject);

                // Let the garbage collector know that we just died
                TodayIWasDestroyed(this.gameObject);

                Destroy(gameObject, destroyEffectLength);
            }
        }
    }

    private IEnumerator FadeOut() {
        // After five seconds the arrow switches to its own fade material, whether or not it has
        // hit anything.
        yield return new WaitForSeconds(timeToLive);

        if(arrowSprite.renderer.material != material) {
            arrowSprite.renderer.material = material;
        }

        // Alpha drops by 0.1 every 0.1 s, so full opacity fades out in about one second before
        // removal.
        do {
            Color tmpColor = arrowSprite.color;
            tmpColor.a -= 0.1f;
            arrowSprite.color = tmpColor;
            yield return new WaitForSeconds(fadeoutTime / fadeInterval);
        } while(arrowSprite.color.a > 0);  // Fade out

        // Let the garbage collector know that we just died
        TodayIWasDestroyed(this.gameObject);

        Destroy(gameObject);
    }
}
