/*
 * This moving projectile damages every unit and prop its trigger passes through, for as long as
 * its rigidbody moves faster than 0.5. It destroys itself when it reaches a building, an invisible
 * wall or the ground, or after 7.5 seconds. Alongside this, a second coroutine stretches its box
 * collider each frame back toward the point where it started.
 */
using UnityEngine;
using System.Collections;

public class TritonRay : MonoBehaviour {

    private const float DAMAGE = 20f;
    private const float speedThreshold = 0.5f;
    private const float timeToLive = 7.5f;

    private Vector3 startPos;
    private BoxCollider myBoxCollider;

    void Start()
    {
        StartCoroutine(LifeTime());
        StartCoroutine(AdjustCollider());
    }

    void OnTriggerEnter(Collider other)
    {
        // Below speed 0.5, contacts are ignored entirely, including the ones that would destroy
        // it.
        if (rigidbody.velocity.magnitude > speedThreshold)
        {
            if (other.gameObject.tag == "Mobster" || 
                other.gameObject.tag == "Leader" ||
                other.gameObject.tag == "Enemy")
            {
                other.gameObject.GetComponent<Unit>().TakeDamage(null, DAMAGE);
            }
            if (other.gameObject.tag == "Prop")
            {
                other.gameObject.GetComponent<Prop>().TakeDamage(null, 100f);
            }
            if (other.gameObject.tag == "Building" ||
                other.gameObject.tag == "InvisibleWall" ||
                other.gameObject.tag == "Ground")
            {
                Destroy(gameObject);               
            }
        }
    }

    IEnumerator LifeTime()
    {
        yield return new WaitForSeconds(timeToLive);
        Destroy(gameObject);
    }

    IEnumerator AdjustCollider()
    {
        startPos = transform.position;
        myBoxCollider = GetComponent<BoxCollider>();
        while(true)
        {
            // The box grows by the x distance travelled and is shifted back by half of it, so it
            // spans from the start point to the current position. For example, moving +4 in x
            // gives size.x 4.3 and center.x -2.
            myBoxCollider.size = new Vector3(0.3f + transform.position.x - startPos.x, myBoxCollider.size.y, myBoxCollider.size.z);
            myBoxCollider.center = new Vector3((startPos.x - transform.position.x) / 2, myBoxCollider.center.y, myBoxCollider.center.z);
            yield return null;
        }
    }
}
