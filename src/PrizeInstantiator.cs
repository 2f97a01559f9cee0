using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Se encarga de instanciar los premios en el mapa.
/// </summary>
public class PrizeInstantiator : MonoBehaviour {

	/// <summary>
	/// Diccionario de prefabs de héroes.
	/// </summary>
	private Dictionary<HeroPrizeLevel, List<GameObject>> heroPrefabDictionary;

	/// <summary>
	/// Nivel de premio. 
	/// Defines qué héroes pueden aparecer. Si les toca un premio de nivel 2 y llenó su cupo de nivel 2,
	/// entonces recibirá unidades de nivel 1.
	/// </summary>
	public HeroPrizeLevel prizeLevel;

	/// <summary>
	/// A spot spawns only when a roll in [0, 1] exceeds this value. With 0.3 it spawns about 70% of
	/// the time, and with 1 it never spawns.
	/// </summary>
	public float emptynessChance;

	/// <summary>
	/// If this thing spawned a cage or an unit.
	/// </summary>
	public bool spawnCage;

	// Use this for initialization
	void Start () {
		StartCoroutine(WaitForWorldGenerator());	
	}
	
	/// <summary>
	/// Wait until world generator is ready.
	/// </summary>
	IEnumerator WaitForWorldGenerator() {
		// The do-while always waits at least one frame, even if WorldGenerator already exists.
		do {
			yield return null;
		} while (Singleton<WorldGenerator>.Instance == null);

		if(Random.Range(0f,1f) > emptynessChance && prizeLevel != HeroPrizeLevel.None)
		{
			heroPrefabDictionary = new Dictionary<HeroPrizeLevel, List<GameObject>>();

			// Lists are created for enum values 0, 1 and 2. Every level from GetHeroPrizeLevel
			// other than None must be one of these, or the indexer throws.
			for (int i = 0; i < 3; i++) {
				heroPrefabDictionary.Add((HeroPrizeLevel)i, new List<GameObject>());
			}

			foreach(GameObject heroPrefab in Singleton<WorldGenerator>.Instance.heroConstructorDictionary.Values)
			{
				HeroPrizeLevel currentHeroPrizeLevel = 
					Singleton<MarketManager>.Instance.GetHeroPrizeLevel(heroPrefab.GetComponent<Unit>().unitClass);

                if(currentHeroPrizeLevel != HeroPrizeLevel.None)
                {
				    heroPrefabDictionary[currentHeroPrizeLevel].Add(heroPrefab);
                }
			}
			
			// For level Three: roughly 50% give one Three, 30% give a Two and a One, and 20% give
			// three Ones.
			if(prizeLevel == HeroPrizeLevel.Three)
			{	
				float chance = Random.Range(0f,1f);

				if(chance > .5f)
				{
					ChooseRandomAndSpawn(HeroPrizeLevel.Three);
				}
				else if(chance > .2f)
				{
					ChooseRandomAndSpawn(HeroPrizeLevel.Two);
					ChooseRandomAndSpawn(HeroPrizeLevel.One);
				}
				else
				{
					ChooseRandomAndSpawn(HeroPrizeLevel.One);
					ChooseRandomAndSpawn(HeroPrizeLevel.One);
					ChooseRandomAndSpawn(HeroPrizeLevel.One);
				}
			}
			else if(prizeLevel == HeroPrizeLevel.Two)
			{
				// For level Two: 75% give one Two, and 25% give two Ones.
				if(Random.Range(0f,1f) > .25f)
				{
					ChooseRandomAndSpawn(HeroPrizeLevel.Two);
				}
				else
				{
					ChooseRandomAndSpawn(HeroPrizeLevel.One);
					ChooseRandomAndSpawn(HeroPrizeLevel.One);
				}
			}
			else
			{
				ChooseRandomAndSpawn(prizeLevel);
			}
		}
		Debug.Log("Finish");
	}

	/// <summary>
	/// Chooses the random.
	/// </summary>
	/// <param name="chosenHeroPrizeLevel">Chosen hero prize level.</param>
	private void ChooseRandomAndSpawn(HeroPrizeLevel chosenHeroPrizeLevel)
	{
		// Random.Range with ints excludes the maximum. An empty list has nothing to spawn.
		if(heroPrefabDictionary[chosenHeroPrizeLevel].Count == 0)
		{
			return;
		}

		int randomIndex = Random.Range(0, heroPrefabDictionary[chosenHeroPrizeLevel].Count);
		
		GameObject newHero = Instantiate(heroPrefabDictionary[chosenHeroPrizeLevel][randomIndex]) as GameObject;
		
		// Removing the class from the shared dictionary keeps instantiators that build their lists
		// later from offering this hero.
		Singleton<WorldGenerator>.Instance.heroConstructorDictionary.
			Remove(heroPrefabDictionary[chosenHeroPrizeLevel][randomIndex].GetComponent<Unit>().unitClass);
		
		newHero.transform.position = transform.position;

		Hero newHeroScript = newHero.GetComponent<Hero>();
		
		if(newHeroScript != null)
		{
			StartCoroutine(SetHero(newHeroScript));
		}
	}

    /// <summary>
    /// Basically handles how a hero will spawn in normal conditions.
    /// </summary>
    /// <returns>The hero.</returns>
    /// <param name="newHero">New hero.</param>
    IEnumerator SetHero(Hero newHero)
    {
        yield return null;//wait for hero start

        // Mob triggers look only for "Mobster" or "Leader" tags, so a spawned hero is ignored by
        // them until its tag changes.
        newHero.tag = "Pedestrian";
        newHero.gameObject.GetComponent<Actor>().sprite.color = Color.grey;

        if(spawnCage)
        {
            GameObject heroCage = Instantiate(Singleton<GameManager>.Instance.prefabs.heroCage) as GameObject;

            heroCage.transform.position = newHero.transform.position;
            // Lifts the hero 0.125 above the cage's position.
            newHero.transform.position += new Vector3(0f, .125f, 0f);

            heroCage.GetComponent<HeroCage>().SetCaptiveHero(newHero.gameObject.GetComponent<Actor>());
        }
        else
        {
            // Only uncaged heroes get a minimap marker here.
            GlobalStuff.AddAndAdjustMiniMapMarker(
                newHero.gameObject, 
                Singleton<GameManager>.Instance.prefabs.minimap.unitHero);
        }
    }
}
