/*
 * This arrow destroys itself on its first collision of any kind and plays a destruction effect.
 * Before that, it deals 30 to a Prop, or poisons a Mobster or Leader for 5 damage over 5 poison
 * time. An arrow that hits nothing is destroyed after five seconds.
 */
using UnityEngine;
using System.Collections;

public class PoisonArrow : MonoBehaviour
{
    private const float timeToLive = 5;
    private const float damageDealtThreshold = 60;
    private float damage = 30f;
    private float poisonDamage = 5f;
    private float poisonTime = 5f;

    void Start()
    {
        StartCoroutine(FadeOut());
    }

	void OnCollisionEnter(Collision collision) {
		if (collision.collider.gameObject.tag == "Prop")
		{
			collision.gameObject.GetComponent<Prop>().TakeDamage(null, damage);
		}
		else if (collision.collider.gameObject.tag == "Mobster" ||
			collision.collider.gameObject.tag == "Leader")			
		{
            collision.gameObject.GetComponent<Unit>().Poison(poisonDamage, poisonTime);
		}
		float timeToLive = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido, gameObject);
		Destroy(gameObject, timeToLive);
	}

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(timeToLive);
        Destroy(gameObject);
    }
}
