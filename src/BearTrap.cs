/*
 * A one-shot trap. The first unit tagged Mobster, Pedestrian, Enemy or Leader to enter its trigger
 * plays the closing clip and the sound, and after a 0.25 second delay every tagged collider within
 * 0.35 units takes 50 damage. The triggered flag is set on that first spring and never cleared, so
 * later entries do nothing.
 */
using UnityEngine;
using System.Collections;

public class BearTrap : MonoBehaviour
{
    private const string ANIM_CLIP_NAME = "TrampaCierra";
    private const float AREA_EFFECT_RADIUS = 0.35f;
    private const float WAIT_TIME_TO_EFFECT = 0.25f;

    Animator myAnimator = null;
    private float damage = 50;
    bool triggered = false;

    void Start()
    {
        myAnimator = GetComponent<Animator>();
    }

    private void OnTriggerEnter( Collider other )
    {
        if(!triggered && (other.gameObject.tag == "Mobster" || other.gameObject.tag == "Pedestrian" || other.gameObject.tag == "Enemy" || other.gameObject.tag == "Leader") && 
            (other.gameObject.tag != "Enemy" || other.gameObject.GetComponent<Boss>() == null))
            //Si tiene la etiqueta 'Enemy' no se pisa si tiene componente Boss, que es el vicho gigante de Centauro.
        {
            myAnimator.Play(ANIM_CLIP_NAME);
            // Damage waits for the coroutine, so only units still inside the radius when the delay
            // ends are hit, which may not include the unit that sprang it.
            StartCoroutine(TriggerTrap());
            Singleton<SoundManager>.Instance.PlaySound("Hazards/sfx_hazard_beartrap", gameObject);
            triggered = true;               
        }
    }

    IEnumerator TriggerTrap()
    {
        yield return new WaitForSeconds(WAIT_TIME_TO_EFFECT);

        Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, AREA_EFFECT_RADIUS);

        foreach(Collider c in collidersInradius)
        {
            if(c.gameObject.tag == "Mobster" || c.gameObject.tag == "Pedestrian" || c.gameObject.tag == "Enemy" || c.gameObject.tag == "Leader")
            {
                c.gameObject.GetComponent<Unit>().TakeDamage(null, damage);
            }
        }
    }
}
