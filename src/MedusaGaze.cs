/*
 * This short-lived hazard damages mobsters and leaders that stand inside its trigger and freezes
 * in place any unit it kills. Start schedules the removal of its parent object after three
 * seconds. OnTriggerEnter hits a unit on contact. OnTriggerStay keeps hitting it, but only while
 * the unit is not already in its takingDamage state. Every hit passes a null attacker to
 * Unit.TakeDamage.
 */
using UnityEngine;
using System.Collections;

public class MedusaGaze : MonoBehaviour
{
	private const float TIME_TO_LIVE = 3f;
	private const float DAMAGE = 4f;

    void Start()
    {
        StartCoroutine(LifeTime());
    }

	IEnumerator LifeTime()
	{		
		yield return new WaitForSeconds(TIME_TO_LIVE);
		// The parent object is destroyed rather than this one, so the gaze must sit as a child of
		// the object that carries it.
		Destroy(gameObject.transform.parent.gameObject);
	}

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Mobster" || other.gameObject.tag == "Leader")
        {        	
			AttackResult result = other.gameObject.GetComponent<Unit>().TakeDamage(null, DAMAGE);   
            // A unit killed by the gaze gets a brownish tint and keeps it as its base colour. Its
            // rigidbody position and rotation are frozen and its animation is paused, so the body
            // stays where it fell.
            if (result == AttackResult.Kill || result == AttackResult.CriticalKill)
            {
                Actor targetActor = other.gameObject.GetComponent<Actor>();
                targetActor.sprite.color = new Color(.47f, .25f, 0f);
                targetActor.unit.SetBaseColor(targetActor.sprite.color);
                targetActor.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
                targetActor.unit.animationManager.Pause();
            }	       
		}
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Mobster" || other.gameObject.tag == "Leader")
        {
            // Skipping units that are in takingDamage paces the repeated hits, because otherwise
            // the 4 damage would land on every physics step.
            if (other.gameObject.GetComponent<Unit>().GetCurrentState() != other.gameObject.GetComponent<Unit>().unitStates.takingDamage)
            {
                AttackResult result = other.gameObject.GetComponent<Unit>().TakeDamage(null, DAMAGE);
                if (result == AttackResult.Kill || result == AttackResult.CriticalKill)
                {
                    Actor targetActor = other.gameObject.GetComponent<Actor>();
                    targetActor.sprite.color = new Color(.47f, .25f, 0f);
                    targetActor.unit.SetBaseColor(targetActor.sprite.color);
                    targetActor.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
                    targetActor.unit.animationManager.Pause();
                }
            }
        }
    }
}
