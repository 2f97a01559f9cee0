/*
 * Takes hero-class units tagged Mobster or Pedestrian that collide with the pit. Each one is
 * disbanded, has flocking and billboarding switched off, is made kinematic and is put in the
 * flyingAway state. A coroutine then draws it toward the pit and shrinks it before destroying its
 * object.
 */
using UnityEngine;
using System.Collections;

public class Pit : MonoBehaviour 
{
    private const float FALL_TIME = 1.5f;

	void OnCollisionEnter(Collision collision) 
    {        
        if ( collision.collider.gameObject.tag == "Mobster" || collision.collider.gameObject.tag == "Pedestrian" ) 
        {
            Unit unit = collision.collider.gameObject.GetComponent<Unit>();

			// Only unit classes ordered below HeroUnitCount (no enemy or boss) fall, so the check relies on the enum's
			// declaration order.
			if (unit.unitClass < UnitTypes.HeroUnitCount) 
            {
                unit.Disband();

                unit.gameObject.GetComponent<Actor>().flockingBehaviour.isActive = false;
                unit.gameObject.GetComponentInChildren<Billboard>().isActive = false;
    
                // Kinematic, so physics no longer moves the unit while the coroutine sets its
                // position.
                unit.gameObject.rigidbody.isKinematic = true;
                unit.SetState(unit.unitStates.flyingAway);

				StartCoroutine(FallIntoPit(unit));
			}
		} 
	}
	
	IEnumerator FallIntoPit (Unit victim) 
	{
		float elapsedTime = 0.0f;

		Vector3 startPos = victim.gameObject.transform.position;
		Vector3 endPos = gameObject.transform.position;
		Vector3 startScale = victim.gameObject.transform.localScale;
		Vector3 endScale = new Vector3(0f, 0f, 0f);

		do 
        {
            if ( victim != null ) 
            {
                victim.gameObject.transform.position = Vector3.Lerp(startPos, endPos, (elapsedTime * 0.25f));

			    victim.gameObject.transform.localScale = Vector3.Lerp(startScale, endScale, (elapsedTime * 0.75f));
            }

			// elapsedTime grows by deltaTime / 1.5 and the loop ends at 1.5, so the fall lasts
			// 2.25 seconds. Scale reaches zero at elapsedTime 1.33, after 2 seconds. Position
			// covers only 0.375 of the way to the pit center by the end.
			elapsedTime += (Time.deltaTime/FALL_TIME);
			yield return null;
		} 
        while (elapsedTime < FALL_TIME);

        if ( victim != null )
            Destroy(victim.gameObject);
	}
}
