/*
 * Burns a unit tagged Mobster, Pedestrian, Enemy or Leader every time it enters the trigger, with
 * no once-only flag. With autoKill set it calls the unit's instant death; otherwise it applies the
 * damage field.
 */
using UnityEngine;

public class ContinousFire : MonoBehaviour
{
    public float damage;
    public bool autoKill;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Mobster" || other.gameObject.tag == "Pedestrian" || other.gameObject.tag == "Enemy" || other.gameObject.tag == "Leader")
        {
            Singleton<SoundManager>.Instance.PlaySound("Hazards/sfx_hazard_fire_burnunit", gameObject);
            Unit unit = other.gameObject.GetComponent<Unit>();

            if(autoKill)
                unit.AutoDeath();
            else
                unit.TakeDamage( null, damage );
        }
    }
}
