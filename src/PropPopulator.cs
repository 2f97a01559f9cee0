/*
 * Scatters up to 20 props over a 120 by 120 area at startup and can replace destroyed ones over
 * time. Each placement picks a random ground point clear of buildings and no-spawn zones, then
 * makes a weighted pick from the world generator's prop list. Every successful placement spawns
 * exactly one prop. Each prop's destruction event lowers the count, and the optional coroutine
 * refills at intervals scaled by how full the population is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PropInfo : MonoBehaviour
{
   	//Contiene la lista de los prefabs del tipo de PROP
    public float buildingsPropsRatio;

    public PropConstructor[] props;
}

[System.Serializable]
public class PropConstructor
{
    /// <summary>
    /// Weight read cumulatively in list order; the weights are meant to sum to at most 1, and any
    /// remainder yields no prop.
    /// </summary>
    public float chances;
    public GameObject prefab;
}

public class PropPopulator : MonoBehaviour
{
    private float colliderSize = 0.25f;
    /// <summary>
    /// With a size of 120 the area spans -62 to 58 on both x and z.
    /// </summary>
    private float gridStartX = -62f;
    private float gridStartZ = -62f;
    private float gridSizeX = 120f;
    private float gridSizeZ = 120f;
    private float minWaitTimePropSpawn = 3f;
    private float maxWaitTimePropSpawn = 5f;


    private int maxPropPopulation = 20;

    private int currentPropPopulation;
    public bool mantainPopulation = false;
    private GameObject propHolder;

    // Use this for initialization
    void Start()
    {
        propHolder = new GameObject();
        propHolder.name = "PropHolder";
        propHolder.transform.position = Vector3.zero;

        // Each round retries until one prop is placed, and the 2000 limit bounds the rounds.
        for (int i = 0; currentPropPopulation < maxPropPopulation && i < 2000; i++){
            while(!PlacePropIfPossible());
        }
        
        if (mantainPopulation)
            StartCoroutine(SpawnProps());
    }

    private bool PlacePropIfPossible()
    {
        float randomX = Random.Range(gridStartX, gridStartX + gridSizeX);
        float randomZ = Random.Range(gridStartZ, gridStartZ + gridSizeZ);

        Collider[] colls = Physics.OverlapSphere(new Vector3(randomX, 0f, randomZ), colliderSize);

        bool isCollidingWithAnything = false;
        foreach (Collider c in colls)
        {
            if (c.gameObject.tag == "Building" || c.gameObject.tag == "NoSpawnZone")
            {
                isCollidingWithAnything = true;
                break;
            }
        }

        if (!isCollidingWithAnything)
        {
            PropConstructor chosenPropInfo = null;
            
            
            // With chances 0.5 and 0.3, a roll of 0.2 picks the first prop, 0.6 picks the second
            // and 0.9 picks nothing, so the call returns false and is retried.
            float randomNumber = Random.Range(0f, 1f);
            float accumulateChances = 0f;
            foreach (PropConstructor prop in Singleton<WorldGenerator>.Instance.constructors.propInfo.props){
                accumulateChances += prop.chances;

                if (randomNumber < accumulateChances)
                {
                    chosenPropInfo = prop;
                    GameObject propGO = (GameObject)Instantiate(chosenPropInfo.prefab);
                    propGO.transform.parent = propHolder.transform;


                    //se asigna la rotacion y la escala que tenia el prop cuando se creo el prefab
                    propGO.transform.rotation = chosenPropInfo.prefab.transform.rotation;
                    propGO.transform.localRotation = chosenPropInfo.prefab.transform.rotation;
                    propGO.transform.localScale = chosenPropInfo.prefab.transform.localScale;

                    //la posicion del prop se pone con un poco mas de randomizacion
                    Vector3 propPosition = new Vector3(0f, 0f, 0f);
                    propPosition.x = randomX + Random.Range(-colliderSize / 2f, colliderSize / 2f);
                    propPosition.z = randomZ + Random.Range(-colliderSize / 2f, colliderSize / 2f);
                    // Props sit at y = 0 and are not snapped to the ground.
                    propPosition.y = 0f;
                    propGO.transform.position = propPosition;

                    propGO.tag = "Prop";
                    // Every prop prefab needs a Prop component, because its destruction event is
                    // what decrements the count.
                    propGO.GetComponent<Prop>().OnPropDestroyed += new PropEventHandler(PropDestroyed);

                    currentPropPopulation++;
                        // Returning on the first match means one prop per call.
                        return true;
                }
            }
        }
        return false;
    }

    private IEnumerator SpawnProps(){
        while (true)
        {
            if (currentPropPopulation < maxPropPopulation)
                while (!PlacePropIfPossible()) ;

            // With cap 20 and 10 props alive the factor is 0.55, so the wait is 1.65 to 2.75 s.
            float propPopulationFactor = (0.9f / maxPropPopulation) * currentPropPopulation + 0.1f;
            float waitTime = Random.Range(minWaitTimePropSpawn, maxWaitTimePropSpawn) * propPopulationFactor;
            yield return new WaitForSeconds(waitTime);
        }
    }

    void PropDestroyed(Prop prop)
    {
        currentPropPopulation--;
    }
}
