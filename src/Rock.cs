/*
 * This thrown rock damages props and units it strikes while it is moving faster than 1. It also
 * plays a bounce sound on every such collision, and it keeps a tally of the damage it deals.
 * Reaching 60 in total, or hitting a Building, makes it play a destruction effect, raise
 * OnDestruction and destroy itself. Otherwise FadeOut fades it out after five seconds. Update
 * keeps the sprite facing the camera.
 */
using UnityEngine;
using System.Collections;

public class Rock : Projectile {

    /// <summary>
    /// At 10 damage per hit, the rock is used up on its sixth damaging collision.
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
        // The sprite faces the camera but keeps the body's z rotation, so the rock still looks
        // like it is spinning.
        rockSprite.transform.forward = Camera.main.transform.forward;
        Quaternion rot = rockSprite.transform.rotation;
        rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, transform.rotation.eulerAngles.z);
        rockSprite.transform.rotation = rot;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Collisions at a speed of 1 or less, and any after the rock is spent, are ignored
        // completely, including the bounce sound.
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
            }
            else if (collision.collider.gameObject.tag == "Building")
            {
                float timeToLive = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido, gameObject);
                TodayIWasDestroyed(gameObject);
                Destroy(gameObject, timeToLive);
            }
            // The bounce sound plays for every fast collision, including ones with untagged
            // objects that deal no damage.
            Singleton<SoundManager>.Instance.PlaySound("Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_rockBounce", gameObject);
            // This runs after the tag checks, so the hit that brings the tally to 60 still deals
            // its damage before the rock breaks.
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

        // The fade swaps to the fade material only once. It then lowers alpha by 0.1 every 0.1 s,
        // so a fully opaque rock is gone in about one second.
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
