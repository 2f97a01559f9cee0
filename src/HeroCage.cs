/*
 * A prop that holds a captive hero. Start picks a random prefab from the list, spawns it just
 * above the cage and freezes it in place. When the prop is destroyed, the hero is tagged
 * Pedestrian, freed to move and given a hero minimap marker.
 */
using UnityEngine;

public class HeroCage : Prop
{

    public GameObject[] captiveHeroesPrefab;

    private Actor captiveHero;

    protected override void Start()
    {
        OnPropDestroyed += ReleaseCaptiveHero;
        if (captiveHeroesPrefab.Length > 0)
        {
            GameObject newObj = (GameObject)Instantiate(captiveHeroesPrefab[Random.Range(0, captiveHeroesPrefab.Length)]);
            newObj.transform.position = transform.position;
            newObj.transform.position += new Vector3(0, 0.125f, 0);
            SetCaptiveHero(newObj.GetComponent<Actor>());
        }

        base.Start();
    }

    public void SetCaptiveHero(Actor heroActor)
    {
        this.captiveHero = heroActor;
        captiveHero.gameObject.tag = "Untagged";
        // Clearing the tag and freezing all rigidbody movement keep the hero out of play until
        // release.
        captiveHero.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    public Actor GetCaptiveHero()
    {
        return captiveHero;
    }

    private void ReleaseCaptiveHero(Prop me)
    {
        if(captiveHero != null)
        {
            captiveHero.gameObject.tag = "Pedestrian";
            // Only rotation stays frozen after release.
            captiveHero.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            //reconstruimos el minimap marker para la unidad del heroe
            GlobalStuff.AddAndAdjustMiniMapMarker(captiveHero.gameObject, Singleton<GameManager>.Instance.prefabs.minimap.unitHero);
        }
    }
}
