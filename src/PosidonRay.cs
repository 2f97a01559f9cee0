/*
 * This geyser hazard runs its whole life in one coroutine. After a random delay of zero to two
 * seconds, it plays a warning effect, fades in and shakes for three seconds. Then it spouts: it
 * rises two units and attaches a PosidonRayTarget to each leader and mobster in range, before
 * destroying itself about three seconds later.
 */
using UnityEngine;
using System.Collections;

public class PosidonRay : MonoBehaviour
{
    private const float DAMAGE = 20f;

    private const float BUILDUP_TIME = 3f;
    private const float MOVE_UPWARDS_TIME = 1f;
    private const float STAY_UP_TIME = 2f;
    private const float MOVE_DOWNWARDS_TIME = 1f;

    public tk2dSprite mySprite;

    void Start()
    {
        StartCoroutine(LifeTime());
    }

    IEnumerator LifeTime()
    {
        // Espero un tiempo random para no ser bobo
        yield return new WaitForSeconds(Random.Range(0, 2f));
        // Tiro los chiches
        Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.inicioGeyser, gameObject, 3);
        // The tween reports values rising from 0 to 1 over three seconds through an
        // UpdateAlphaTween message sent to this object.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 3f, "onupdate", "UpdateAlphaTween"));
        // Sacudo el objeto
        iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.015f, 0f, 0.015f) , "delay", 0, "time", 1.5f));
        // The second, stronger shake starts at 1.5 s, right as the first one ends. Together the
        // two shakes cover the three-second build-up.
        iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.02f, 0f, 0.02f), "delay", 1.5f, "time", 1.5f));
        // Espero el build-up
        yield return new WaitForSeconds(BUILDUP_TIME );
        // Pruebo a mandar un efecto distinto
        Singleton<EffectsManager>.Instance.PlayUnparentedEffect(
            Singleton<GameManager>.Instance.prefabs.fxs.efectoGeyser,
            transform.position);
        // Haceme generar la columna de agua
        //AUMENTO EL Y PARA QUE NO PISE LAS SEÑALIZACIONES detalladas en el GDD
        iTween.MoveTo(gameObject, gameObject.transform.position + new Vector3(0, 2, 0), MOVE_UPWARDS_TIME);

        // The search radius is this object's collider width. The move to the raised position has
        // only just started, so the sphere is centred close to where the geyser was.
        Collider[] collidedObjects = Physics.OverlapSphere(transform.position, collider.bounds.size.x);

        foreach (Collider collider in collidedObjects)
        {
            if (collider.gameObject.tag == "Leader" || collider.gameObject.tag == "Mobster")
            {
                Actor trappedActor = collider.gameObject.GetComponent<Actor>();
                if (trappedActor.GetComponent<PosidonRayTarget>() == null)
                {
                    // The check for an existing PosidonRayTarget keeps overlapping geysers from
                    // stacking a second component on the same actor. The last argument marks
                    // whether the actor is the leader.
                    trappedActor.gameObject.AddComponent<PosidonRayTarget>().Initizalize(gameObject, 3f, collider.gameObject.tag == "Leader"); 
                }
            }
        }
        yield return new WaitForSeconds(3.1f);

        Destroy(gameObject);
    }
}
