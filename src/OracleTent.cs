/*
 * A building that cannot be damaged and is instead destroyed after enough quest-item props have
 * been destroyed. It listens to PropManager's prop-destroyed event and counts props that carry a
 * QuestItem component. At the target count it plays the destruction effect, unsubscribes, raises
 * OnBuildingDestroyed and runs its own destruction coroutine. That coroutine spawns a random hero
 * not yet sold in the market at the tent's ground position, then swaps in the destroyed version.
 */
using UnityEngine;
using System.Collections;

public class OracleTent : Building
{
    private int currentPropCount = 0;
    /// <summary>
    /// Six quest items must be destroyed; props without a QuestItem component are not counted.
    /// </summary>
    private int targetPropCount = 6;
    public override void Start()
    {
        base.Start();
        Singleton<PropManager>.Instance.OnPropDestroyed += UpdateProgress;
        currentPropCount = 0;
    }

    public void UpdateProgress(Prop prop)
    {
        if(prop.gameObject.GetComponent<QuestItem>() != null)
        {
            currentPropCount++;
            if(currentPropCount>=targetPropCount)
            {
                float destroyedFXTime = 0.5f;
                if(!Singleton<EffectsManager>.Instance.IsEffectPlaying(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido,gameObject))
                {
                    destroyedFXTime = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.edificioDestruido,gameObject)*0.05f;
                }
                StartCoroutine(WaitAndDestroy(destroyedFXTime));
                // Unsubscribing stops later prop destructions from running the destruction
                // sequence again.
                Singleton<PropManager>.Instance.OnPropDestroyed -= UpdateProgress;
                if (OnBuildingDestroyed != null)
                {
                    OnBuildingDestroyed(this);
                }
            }
        }
    }

    /// <summary>
    /// Separate from Building's private coroutine of the same name; this one has no swell
    /// animation, sound or pathfinding update.
    /// </summary>
    IEnumerator WaitAndDestroy(float animTime)
    {
        yield return new WaitForSeconds(animTime);
        Vector3 posToSpawn = transform.position;
        posToSpawn = GlobalStuff.GetGroundPos(posToSpawn);
        
        bool heroFound = false;
        int randomHeroTypeIndex = 10;
        int draws = 0;
        do{
             // Integer Random.Range excludes the max, giving indices 10 to 65. The loop keeps
             // drawing until the market reports the hero as unsold, and gives up after 1000 draws
             // when every hero is sold.
             randomHeroTypeIndex = Random.Range(10, 66);
            if(!Singleton<MarketManager>.Instance.IsHeroSold((UnitTypes)randomHeroTypeIndex))
            {
                heroFound = true;
            }
        }while(heroFound == false && ++draws < 1000);
        if(heroFound)
        {
            // The hero is parented under the scene's PedestrianHolder object, takes its rotation
            // and scale from the prefab and is tagged Pedestrian.
            GameObject pedestrianHolder = GameObject.Find("PedestrianHolder");
            GameObject prefab = Singleton<WorldGenerator>.Instance.heroConstructorDictionary[(UnitTypes)randomHeroTypeIndex];
            GameObject newPedestrian = (GameObject)Instantiate(prefab);
            
            newPedestrian.transform.rotation = prefab.transform.rotation;
            newPedestrian.transform.localRotation = prefab.transform.rotation;
            
            newPedestrian.transform.localScale = prefab.transform.localScale;
            
            newPedestrian.transform.parent = pedestrianHolder.transform;
            newPedestrian.transform.position = posToSpawn;
            newPedestrian.rigidbody.velocity = Vector3.zero;
            newPedestrian.tag = "Pedestrian";
            newPedestrian.name = "Hero" + UnitStatsManager.GetUnitStats((UnitTypes)randomHeroTypeIndex).name;

            GlobalStuff.AddAndAdjustMiniMapMarker(newPedestrian, Singleton<GameManager>.Instance.prefabs.minimap.unitHero);
        }
        if(destroyed != null)
        {
            gameObject.SetActive(false);
            destroyed.SetActive(true);
            destroyed.transform.parent = gameObject.transform.parent;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Always reports indestructible, whatever the inspector flag says.
    /// </summary>
    public override bool IsIndestructible()
	{
		return true;
	}
}
