/*
 * This thrown rock damages props and units it strikes while it is moving fast enough, and it
 * poisons the mobsters and leaders it hits. A Plague component is added to each of them once.
 * Collisions add to a damage tally, and once the tally reaches 60 the rock plays a destruction
 * effect, raises OnDestruction and destroys itself. A Building hit does the same. If neither ends
 * it, FadeOut switches the sprite to a fade material after five seconds and fades the rock away.
 * Update keeps the sprite facing the camera.
 */
using UnityEngine;
using System.Collections;

public class PlagueRock : Projectile
{
    /// <summary>
    /// The rock is spent after 60 total damage. At 10 per hit, that is six damaging collisions.
    /// </summary>
    private const float damageDealtThreshold = 60;
    private const float speedThreshold = 1;
    private const float timeToLive = 5;

    public tk2dSprite rockSprite;

    private float damage = 10f;
    private float damageDealt = 0f;
    private float fadeInterval = 10f;
    private float fadeoutTime = 1f;

    private Material fadeoutMaterial;

    void Start()
    {
        fadeoutMaterial = new Material(Singleton<GameManager>.Instance.prefabs.fadeOutMaterial);
        fadeoutMaterial.mainTexture = rockSprite.renderer.material.mainTexture;
        StartCoroutine(FadeOut());        
    }

    void Update()
    {
        // The sprite is turned to face the camera. Its z rotation is then copied from the physics
        // body, so the visible spin follows the rolling rock.
        rockSprite.transform.forward = Camera.main.transform.forward;
        Quaternion rot = rockSprite.transform.rotation;
        rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, transform.rotation.eulerAngles.z);
        rockSprite.transform.rotation = rot;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Slow rocks with a speed of 1 or less, and rocks that are already spent, do nothing on
        // contact.
        if (rigidbody.velocity.magnitude > speedThreshold && damageDealt < damageDealtThreshold)
        {
            if (collision.collider.gameObject.tag == "Prop")
            {
                collision.gameObject.GetComponent<Prop>().TakeDamage(null, damage);
                damageDealt += damage;
            }
            else if (collision.collider.gameObject.tag == "Mobster" ||
                collision.collider.gameObject.tag == "Leader" ||
                collision.collider.gameObject.tag == "Enemy" ||
                collision.collider.gameObject.tag == "Pedestrian")
            {

                float dmgTaken;
                collision.gameObject.GetComponent<Unit>().TakeDamage(null, damage, out dmgTaken);
                Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeWeak);
                damageDealt += damage;
                if (collision.collider.gameObject.tag == "Mobster" ||
                    collision.collider.gameObject.tag == "Leader")
                {
                    // The check for an existing Plague stops a second component from being added,
                    // and it also stops the poisoned sound from playing again for a unit that is
                    // already infected.
                    if(collision.collider.gameObject.GetComponent<Plague>() == null)
                    {
                        Singleton<SoundManager>.Instance.PlaySound("Crowd/sfx_crowd_poisoned", gameObject);
                        collision.collider.gameObject.AddComponent<Plague>();
                    }
                }
            }
            else if (collision.collider.gameObject.tag == "Building")
            {
                // The effect's duration is used as the destroy delay, so the rock is removed after
                // the effect is done.
                float timeToLive = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido, gameObject);
                TodayIWasDestroyed(gameObject);
                Destroy(gameObject, timeToLive);
            }
            if (damageDealt >= damageDealtThreshold)
            {
                float timeToLive = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido, gameObject);

                TodayIWasDestroyed(gameObject);      
                Destroy(gameObject, timeToLive);
            }
        }
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(timeToLive);
        if (rockSprite.renderer.material != fadeoutMaterial)
        {
            rockSprite.renderer.material = fadeoutMaterial;
        }          

        // Alpha drops by 0.1 every fadeoutTime / fadeInterval = 0.1 s. From full opacity, that
        // takes about ten steps, or roughly one second. Only after that is OnDestruction raised
        // and the object destroyed.
        do
        {
            Color tmpColor = rockSprite.color;
            tmpColor.a -= 0.1f;
            rockSprite.color = tmpColor;

            yield return new WaitForSeconds(fadeoutTime / fadeInterval);
        }
        while (rockSprite.color.a > 0);
		TodayIWasDestroyed(gameObject);
        Destroy(gameObject);       
    }
}
