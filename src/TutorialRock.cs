/*
 * This tutorial rock falls toward the mob. It is pulled along by the mob's chasee until its first
 * collision, and it deals small damage only when it hits while falling fast. Start prepares the
 * fade material, records the chasee position, and adds random spin and a random vertical offset.
 * LateUpdate keeps the sprite facing the camera and, before any collision, moves the rock by
 * however far the chasee has moved. Hits add to a damage tally, and reaching 60, or hitting a
 * Building, breaks the rock. Otherwise it fades out after three seconds.
 */
using UnityEngine;
using System.Collections;

public class TutorialRock : Projectile
{
    private const float damageDealtThreshold = 60;
    /// <summary>
    /// A hit only counts when the rock is moving downward faster than 3, that is, when velocity.y
    /// is below -3.
    /// </summary>
    private const float speedThreshold = 3;
	private const float timeToLive = 3;
	
    public tk2dSprite rockSprite;

    private Vector3 lastChaseePos;

    private float damage = 2f;
    private float damageDealt = 0f;
    private bool hasCollided = false;

    private float fadeInterval = 10f;
    private float fadeoutTime = 1f;

    private Material fadeoutMaterial;

    void Start()
    {
        fadeoutMaterial = new Material(Singleton<GameManager>.Instance.prefabs.fadeOutMaterial);
        fadeoutMaterial.mainTexture = rockSprite.renderer.material.mainTexture;
        // The first chasee position becomes the reference point that LateUpdate measures the
        // chasee's movement from.
        lastChaseePos = Singleton<GameManager>.Instance.GetMob().GetChaseePos();

        // Tiro los torqueos
        rigidbody.AddTorque(new Vector3(0, 0, 1) * Random.Range(100, 500));
        // Meto un jiter random en el eje vertical
        Vector3 jiteredPos = transform.position;
        // The rock is shifted by a random amount between -1 and 1 on the y axis before it first
        // moves.
        jiteredPos = new Vector3(jiteredPos.x, jiteredPos.y + Random.Range(-1f, 1f), jiteredPos.z);
        transform.position = jiteredPos;

        StartCoroutine(FadeOut());
    }

    void LateUpdate()
    {
        rockSprite.transform.forward = Camera.main.transform.forward;
        Quaternion rot = rockSprite.transform.rotation;
        rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, transform.rotation.eulerAngles.z);
        rockSprite.transform.rotation = rot;

        // Corrección de posición. Mantengo la piedra en la misma línea que el chasee
        if (!hasCollided)
        {
            // The rock takes on the chasee's x and z movement since the last frame, for example
            // +0.5 in x moves the rock +0.5 in x. Updating lastChaseePos afterwards means each
            // frame's movement is applied only once.
            Vector3 correctedPosition = transform.position;
            correctedPosition = new Vector3(
                correctedPosition.x + (Singleton<GameManager>.Instance.GetMob().GetChaseePos().x - lastChaseePos.x),
                correctedPosition.y,
                correctedPosition.z + (Singleton<GameManager>.Instance.GetMob().GetChaseePos().z - lastChaseePos.z)
            );
            transform.position = correctedPosition;
            lastChaseePos = Singleton<GameManager>.Instance.GetMob().GetChaseePos();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // This is set before the speed check, so any contact at all ends the chasee-following in
        // LateUpdate, even one that deals no damage.
        hasCollided = true;
        // At 2 damage per hit, the rock breaks on its thirtieth damaging hit.
        if (rigidbody.velocity.y < -speedThreshold && damageDealt < damageDealtThreshold)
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
            Singleton<SoundManager>.Instance.PlaySound("Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_rockBounce", gameObject);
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

        // Alpha falls by 0.1 every 0.1 s, so a fully opaque rock fades in about one second. Only
        // then are OnDestruction raised and the object destroyed.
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
