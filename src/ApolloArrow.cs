/*
 * A damaging arrow that hurts props and units it hits while moving faster than a small speed,
 * sticks in buildings and the ground, and removes itself once its summed damage reaches a cap or
 * after a timed fade. Awake builds a private copy of the fade-out material with the sprite's
 * texture. Start launches two coroutines: one fades the sprite after a delay, the other plays a
 * flight sound. Every removal path calls TodayIWasDestroyed before Destroy.
 */
using UnityEngine;
using System.Collections;

public class ApolloArrow : Projectile {

    private float damage = 20;
    /// <summary>
    /// With damage at 20 and this threshold at 60, the arrow is removed on its third damaging hit,
    /// as damageDealt goes 20, 40, 60.
    /// </summary>
    private const float damageDealtThreshold = 60;

    /// <summary>
    /// Contacts at or below this speed are ignored, so an arrow lying still does no damage and
    /// plays no sound.
    /// </summary>
    private const float speedThreshold = 0.1f;

    private float damageDealt;

    private const float timeToLive = 5;
    private const float fadeInterval = 10;
    private const float fadeoutTime = 1;

    public tk2dSprite arrowSprite;
    public string stuckSpriteName;

    private Material material;

    bool soundPlayed = false;

    private void Awake() {
        // Each arrow gets its own material, copied from the shared fade-out material and given the
        // sprite's current texture, so the swap in FadeOut keeps the same image.
        material = new Material(Singleton<GameManager>.Instance.prefabs.fadeOutMaterial);
        material.mainTexture = arrowSprite.renderer.material.mainTexture;
    }

    private void Start() {
        StartCoroutine(FadeOut());
        StartCoroutine(PlayFlySound());
    }

    private void OnCollisionEnter(Collision collision) {
        if(rigidbody.velocity.magnitude > speedThreshold) {

            if(collision.collider.gameObject.tag == "Prop") {
                collision.gameObject.GetComponent<Prop>().TakeDamage(null, damage, false);
                damageDealt += damage;
            } else if(collision.collider.gameObject.tag == "Mobster" ||
                      collision.collider.gameObject.tag == "Leader" ||
                      collision.collider.gameObject.tag == "Enemy") {

                float damageTaken;
                // damageTaken is not read; damageDealt always grows by the full damage value,
                // whatever the unit absorbed.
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

                // Destruction waits for the smoke effect's length, and this call still runs on, so
                // the impact sound and threshold check below also run for building hits.
                Destroy(gameObject, destroyEffectLength);

            } else if(collision.collider.gameObject.tag == "Ground") {
                arrowSprite.SetSprite(stuckSpriteName);
            }

            // Play arrow impact sound
            if(!soundPlayed) {
                // The flag limits the impact sound to the first fast collision, however many
                // surfaces the arrow hits afterwards.
                soundPlayed = true;
                Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_arrow_impact", this.gameObject);
            }

            if(damageDealt >= damageDealtThreshold) {

                float destroyEffectLength =
                    Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido, this.gameObject);

                // Let the garbage collector know that we just died
                TodayIWasDestroyed(this.gameObject);

                Destroy(gameObject, destroyEffectLength);
            }
        }
    }

    private IEnumerator FadeOut() {
        // For the first five seconds the arrow keeps its normal material and stays fully visible.
        yield return new WaitForSeconds(timeToLive);

        if(arrowSprite.renderer.material != material)
            arrowSprite.renderer.material = material;

        // Alpha drops by 0.1 each step, with a wait of fadeoutTime / fadeInterval = 0.1 s between
        // steps. From an alpha of 1 this takes about ten steps, or one second. The do-while runs
        // at least one step even if alpha is already 0.
        do {
            Color tmpColor = arrowSprite.color;
            tmpColor.a -= 0.1f;
            arrowSprite.color = tmpColor;
            yield return new WaitForSeconds(fadeoutTime / fadeInterval);
        } while(arrowSprite.color.a > 0); // fade out

        // Let the garbage collector know that we just died
        TodayIWasDestroyed(this.gameObject);

        Destroy(gameObject);
    }

    private IEnumerator PlayFlySound() {
        // The flight sound starts half a second after Start rather than at spawn.
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlaySound("Enemies/Bosses/Apollo/sfx_boss_apollo_arrow_fly", this.gameObject);
    }
}
