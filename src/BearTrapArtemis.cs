/*
 * A weaker one-shot bear trap. The first qualifying unit to enter plays the closing clip and at
 * once deals 20 damage to every tagged collider within 0.35 units, with no delay. The triggered
 * flag is shared with the timed self-destruct coroutine, which fades the trap in only when it has
 * not sprung, then waits half a second and destroys it. The fade coroutines step the alpha of each
 * renderer outside the Minimap layer every frame. The fading flag lets the fade-in stop a fade-out
 * that is in progress, since the fade-out loop exits as soon as the flag is false.
 */
using UnityEngine;
using System.Collections;

public class BearTrapArtemis : MonoBehaviour
{
    private const string ANIM_CLIP_NAME = "TrampaCierra";
    private const float AREA_EFFECT_RADIUS = 0.35f;
    private const float WAIT_TIME_TO_EFFECT = 0.25f;
    private const float FADE_OUT_TIME = 20.0f;
    private const float TIME_TO_LIVE = 40.0f;

    Animator myAnimator = null;
    private float damage = 20;
    bool triggered = false;
    /// <summary>
    /// Collected once in Start, and every fade loop walks this array, so renderers added later are
    /// not faded.
    /// </summary>
    Renderer[] myRenderers;
    bool fading = false;
    void Start()
    {
        myAnimator = GetComponent<Animator>();
        myRenderers = this.GetAllComponentsInChildren<Renderer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!triggered && (other.gameObject.tag == "Mobster" || other.gameObject.tag == "Pedestrian" || other.gameObject.tag == "Enemy" || other.gameObject.tag == "Leader") &&
            (other.gameObject.tag != "Enemy" || other.gameObject.GetComponent<Boss>() == null))
        //Si tiene la etiqueta 'Enemy' no se pisa si tiene componente Boss, que es el vicho gigante de Centauro.
        {
            myAnimator.Play(ANIM_CLIP_NAME);

            // The overlap is taken at the moment of entry, so the entering unit is normally among
            // the colliders hit.
            Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, AREA_EFFECT_RADIUS);

            foreach(Collider c in collidersInradius)
            {
                if(c.gameObject.tag == "Mobster" || c.gameObject.tag == "Pedestrian" || c.gameObject.tag == "Enemy" || c.gameObject.tag == "Leader")
                {
                    c.gameObject.GetComponent<Unit>().TakeDamage(null, damage);
                }
            }
            Singleton<SoundManager>.Instance.PlaySound("Hazards/sfx_hazard_beartrap", gameObject);
            triggered = true;
        }
    }

    IEnumerator TriggerTrap()
    {
        fading = false;
        float elapsedTime = 0.0f;

        do
        {
            foreach(Renderer r in myRenderers)
            {
                if(r.gameObject.layer != LayerMask.NameToLayer("Minimap"))
                {
                    Color tmpColor = r.material.color;
                    // Adds deltaTime / 0.25 each frame, so alpha rises by about 1 over the 0.25
                    // second loop. With 0.05 second frames that is 0.2 per frame across five
                    // frames.
                    tmpColor.a += 1 / (WAIT_TIME_TO_EFFECT/ Time.deltaTime);
                    r.material.color = tmpColor;
                }
            }
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        while (elapsedTime < WAIT_TIME_TO_EFFECT);

        Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, AREA_EFFECT_RADIUS);

        foreach (Collider c in collidersInradius)
        {
            if (c.gameObject.tag == "Mobster" || c.gameObject.tag == "Pedestrian" || c.gameObject.tag == "Enemy" || c.gameObject.tag == "Leader")
            {
                c.gameObject.GetComponent<Unit>().TakeDamage(null, damage);
            }
        }
    }

    IEnumerator FadeOut()
    {
        float elapsedTime = 0.0f;
        fading = true;

        do
        {
            foreach (Renderer r in myRenderers)
            {
                if (r.gameObject.layer != LayerMask.NameToLayer("Minimap"))
                {
                    Color tmpColor = r.material.color;
                    // Removes deltaTime / 20 each frame, so a full drop of 1 takes 20 seconds
                    // unless fading is cleared first and the loop exits early.
                    tmpColor.a -= 1 * (Time.deltaTime / FADE_OUT_TIME);
                    r.material.color = tmpColor;
                }
            }
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        while (elapsedTime < FADE_OUT_TIME && fading);

        fading = false;
    }

    IEnumerator AutoDestroy()
    {
        yield return new WaitForSeconds(TIME_TO_LIVE);
        // Only an unsprung trap fades in here. Setting triggered also stops a later entry from
        // springing it during the fade and removal.
        if(!triggered)
        {
            triggered = true;
            float elapsedTime = 0.0f;

            do
            {
                foreach (Renderer r in myRenderers)
                {
                    if (r.gameObject.layer != LayerMask.NameToLayer("Minimap"))
                    {
                        Color tmpColor = r.material.color;
                        tmpColor.a += 1 / (WAIT_TIME_TO_EFFECT / Time.deltaTime);
                        r.material.color = tmpColor;
                    }
                }
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            while (elapsedTime < WAIT_TIME_TO_EFFECT);
        }

        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);

    }
}
