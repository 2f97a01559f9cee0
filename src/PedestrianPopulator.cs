/*
 * Fills a 40 by 40 square centred on the origin with pedestrians at startup and can keep topping
 * it up. Start groups the world generator's pedestrian constructors by rarity. It then calls the
 * placement routine until the population reaches the cap or 2000 rounds pass. With
 * mantainPopulation set, a coroutine keeps placing more at intervals that lengthen as the
 * population grows. Each placement picks a random point clear of buildings, walls and no-spawn
 * zones, chooses a rarity and then a constructor, and spawns a small cluster of its prefabs as
 * wandering actors. Co-opting a pedestrian lowers the count, which lets the coroutine replace it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PedestrianPopulator : MonoBehaviour
{
    /// <summary>
    /// Radius of the clearance test around a candidate point; each member of a group is also offset
    /// by up to half this on x and z.
    /// </summary>
    private float colliderSize = 0.25f;
    private float gridStartX = -20f;
    private float gridStartZ = -20f;
    private float gridSizeX = 40f;
    private float gridSizeZ = 40f;
    private float minWaitTimePedestrianSpawn = 3f;
    private float maxWaitTimePedestrianSpawn = 5f;

    private Dictionary<RarityType, List<PedestrianConstructor>> pedestrianDictionary;
    public int maxPedestrianPopulation = 200;

    private int currentPedestrianPopulation;
    public bool mantainPopulation = false;
    private GameObject pedestrianHolder;

	// Use this for initialization
	void Start ()
    {
        pedestrianHolder = GameObject.Find("PedestrianHolder");
        if (pedestrianHolder == null)
        {
            pedestrianHolder = new GameObject();
            pedestrianHolder.name = "PedestrianHolder";
            pedestrianHolder.transform.position = Vector3.zero;
        }

        pedestrianDictionary = new Dictionary<RarityType, List<PedestrianConstructor>>();

        // Every rarity gets a list, even an empty one, so lookups by rarity never miss the key;
        // RarityType.length serves as the count of rarities.
        for (int i = 0; i < (int)RarityType.length; i++)
            pedestrianDictionary.Add((RarityType)i, new List<PedestrianConstructor>());

        foreach (PedestrianConstructor p in Singleton<WorldGenerator>.Instance.constructors.pedestrianInfo.pedestrians)
            pedestrianDictionary[p.rarity].Add(p);

        // Each round retries until one placement succeeds, so a round may spawn several
        // pedestrians; the 2000 limit bounds the rounds, not the attempts.
        for (int i = 0; currentPedestrianPopulation < maxPedestrianPopulation && i < 2000; i++)
        {
            while (!PlacePedestrianIfPossible());
        }

        if (mantainPopulation)
            StartCoroutine(SpawnPedestrians());
	}

    private bool PlacePedestrianIfPossible()
    {
        float randomX = Random.Range(gridStartX, gridStartX + gridSizeX);
        float randomZ = Random.Range(gridStartZ, gridStartZ + gridSizeZ);

        // The probe sphere sits at ground height y = 0, and any hit tagged Building, InvisibleWall
        // or NoSpawnZone rejects the point.
        Collider[] colls = Physics.OverlapSphere(new Vector3(randomX, 0f, randomZ), colliderSize);

        bool isCollidingWithAnything = false;
        foreach (Collider c in colls)
        {
            if (c.gameObject.tag == "Building" || c.gameObject.tag == "InvisibleWall" || c.gameObject.tag == "NoSpawnZone")
            {
                isCollidingWithAnything = true;
                break;
            }
        }

        if (!isCollidingWithAnything)
        {
            float randomNumber = Random.Range(0f, 1f);

            //Para no sobrecargar a la CPU con la proliferacion de héroes buscamos primero la rarity
            PedestrianConstructor info = null;
            RarityType rarity = Rarity.GetRarityFromPercentage(randomNumber);

            List<PedestrianConstructor> infoList;
            // A unique roll is rerolled, and the reroll draws from the world generator's hero
            // lists instead of the ordinary pedestrian lists.
            if (rarity == RarityType.unique)
            {
                //Si tengo peatones con rarity unique descarto y miro si corresponde crear uno no único.
                randomNumber = Random.Range(0f, 1f);
                rarity = Rarity.GetRarityFromPercentage(randomNumber);
                infoList = Singleton<WorldGenerator>.Instance.heroesDictionary[rarity];
            }
            else
                infoList = pedestrianDictionary[rarity];

            //Si he encontrado alguno con esa rarity generamos, si no nulo
            if (infoList.Count > 0)
            {
                //Cogemos uno Random de la lista
                info = infoList[Random.Range(0, infoList.Count)];

                // The integer Range excludes its top: with amount 4, Min(1, 2) is 1, so 1 to 4
                // spawn; amount 0 gives Range(0, 1), so none spawn, yet the call still reports
                // success.
                int numPedestrians = Random.Range(Mathf.Min(1, Mathf.RoundToInt(info.amount - (info.amount / 2f))), info.amount + 1);
                for (int i = 0; i < numPedestrians; i++)
                {
                    int randomPedestrianPrefabIndex = Random.Range(0, info.prefabs.Length);

                    GameObject pedestrianPrefab = info.prefabs[randomPedestrianPrefabIndex];

                    //se coge el prefab aleatorio correspondiente a la lista de ese peaton
                    GameObject pedestrian = (GameObject)Instantiate(pedestrianPrefab);
                    pedestrian.transform.parent = pedestrianHolder.transform;

                    //se asigna la rotacion y la escala que tenian el peaton cuando se creo el prefab
                    pedestrian.transform.rotation = pedestrianPrefab.transform.rotation;
                    // Setting localRotation after parenting overrides the world rotation just set;
                    // the two agree when the holder has no rotation.
                    pedestrian.transform.localRotation = pedestrianPrefab.transform.rotation;
                    pedestrian.transform.localScale = pedestrianPrefab.transform.localScale;
                    // Prefabs need a Rigidbody here and an Actor with a unit below, or these lines
                    // throw.
                    pedestrian.rigidbody.velocity = Vector3.zero;

                    //la posicion del peaton se pone con un poco mas de randomizacion
                    Vector3 pedestrianPosition = new Vector3(0f, 0f, 0f);
                    pedestrianPosition.x = randomX + Random.Range(-colliderSize / 2f, colliderSize / 2f);
                    pedestrianPosition.z = randomZ + Random.Range(-colliderSize / 2f, colliderSize / 2f);
                    pedestrianPosition = GlobalStuff.GetGroundPos(pedestrianPosition);
                    pedestrian.transform.position = pedestrianPosition;

                    pedestrian.tag = "Pedestrian";
                    Actor actor = pedestrian.GetComponent<Actor>();
                    actor.aiBehaviour = pedestrian.AddComponent<Wandering>() as Wandering;

                    //Si se corresponde a un Héroe le eliminamos del heroesDictionary
                    if (info.type > UnitTypes.Magnet)
                    {
                        // Types ordered after Magnet count as heroes; removing the constructor
                        // means later placements cannot pick it again from that list.
                        Singleton<WorldGenerator>.Instance.heroesDictionary[info.rarity].Remove(info);
                        pedestrian.name = "Hero" + UnitStatsManager.GetUnitStats(info.type).name;

                        GlobalStuff.AddAndAdjustMiniMapMarker(pedestrian, Singleton<GameManager>.Instance.prefabs.minimap.unitHero);
                    }
                    else
                    {
                        pedestrian.name = UnitStatsManager.GetUnitStats(info.type).name;
                        if (info.type != UnitTypes.PowerDown)
                            GlobalStuff.AddAndAdjustMiniMapMarker(pedestrian, Singleton<GameManager>.Instance.prefabs.minimap.unitMobless);
                    }


                    actor.unit.prefabIndex = randomPedestrianPrefabIndex;
                    // Subscribing to the unit's activation is how the population count learns that
                    // a pedestrian was co-opted.
                    actor.unit.OnActivate += new ActorEventHandler(PedestrianCoopted);
                    // PowerDown entries are spawned like pedestrians but get no minimap marker and
                    // do not count toward the cap.
                    if(info.type != UnitTypes.PowerDown)
                        currentPedestrianPopulation++;
                }
                // True once a constructor was found, even when the rolled group size was zero.
                return true;
            }
        }
        // False when the point was blocked or the rolled rarity had no constructors; callers then
        // retry.
        return false;
    }

    private IEnumerator SpawnPedestrians()
    {
        while (true)
        {
            // At or above the cap this cycle places nothing but still waits; a group can push the
            // count past the cap.
            if (currentPedestrianPopulation < maxPedestrianPopulation)
                while (!PlacePedestrianIfPossible()) ;

            // Scales the wait from 0.1 of the 3 to 5 s range when empty to the full range at the
            // cap: with cap 200 and 100 alive the factor is 0.55, giving 1.65 to 2.75 s.
            float populationFactor = (0.9f / maxPedestrianPopulation) * currentPedestrianPopulation + 0.1f;

            float waitTime = Random.Range(minWaitTimePedestrianSpawn, maxWaitTimePedestrianSpawn) * populationFactor;
            yield return new WaitForSeconds(waitTime);
        }
    }

    void PedestrianCoopted(Actor enemyGameObject)
    {
        // Runs on each unit's OnActivate and frees one slot under the cap for the spawn coroutine.
        currentPedestrianPopulation--;
    }
}
