using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Implements enemy drop triggeres for hard dungeons.
/// </summary>
public class EnemyDropTriggerHard : MonoBehaviour
{
	private const float ENEMY_ALTITUDE = 2.0f;		// Height at which enemies should appear when dropped.
	private const float ENEMY_SPAWN_TIME = 1.5f;	// Time to wait between consecutive wave spawns.
	private const float WARNING_TIME = 2.5f;		// Time to wait between last wave's death and the next wave's spawn.
	private const int LAST_WAVE_INDEX = 10;

	public tk2dSprite spriteInactivo;
	public tk2dSprite spriteActivado;
	public GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabsTier1;
	public GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabsTier2;
	public GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabsTier3;
	public GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabsTier4;
	public GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabsTier5;
	public GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabsTier6;
	public GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabsTier7;
	public GameObject enemyDropSpot;
	public GameObject prizeDropSpot;

	private List<Enemy> currentEnemies;
	private float enemyDropTimer = 1;
	private bool warningShown = false;
	private bool activated;
	private int waveCount;
	private float difficultyTier;
	private GameObject enemyHolder;

	
	private void Start()
	{
		waveCount = 0;

		spriteInactivo.gameObject.SetActive(true);
		spriteActivado.gameObject.SetActive(false);

		currentEnemies = new List<Enemy>();


		// All triggers share a single EnemyHolder parent. It is created at the world origin when
		// the scene lacks one.
		enemyHolder = GameObject.Find("EnemyHolder");
		if (enemyHolder == null)
		{
			enemyHolder = new GameObject();
			enemyHolder.name = "EnemyHolder";
			enemyHolder.transform.position = Vector3.zero;
		}
	}
	
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Leader")
		{
			spriteInactivo.gameObject.SetActive(false);
			spriteActivado.gameObject.SetActive(true);
			activated = true;
			// Starts the timer at 1 of the 1.5 needed, so the first warning comes about 0.5 s
			// after the leader steps on the trigger.
			enemyDropTimer = 1;
		}		
	}
	
	
	private void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Leader")
		{
			spriteInactivo.gameObject.SetActive(true);
			spriteActivado.gameObject.SetActive(false);
			
			activated = false;
			// Leaving the trigger stops the wave timer. Enemies already spawned stay, and a
			// running spawn coroutine still finishes.
			enemyDropTimer = 0;
		}
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if (activated)
		{
			// Waves only advance while the leader is on the trigger, no enemies are alive, no
			// warning is pending, and fewer than 10 waves have started.
			if (currentEnemies.Count == 0 && !warningShown && waveCount < LAST_WAVE_INDEX)
			{
				enemyDropTimer += Time.deltaTime;
				
				if (enemyDropTimer >= ENEMY_SPAWN_TIME)
				{
					enemyDropTimer = 0;
					// Set before the coroutine starts so the next frames cannot launch a second
					// wave while the warning plays.
					warningShown = true;
					
					StartCoroutine(SpawnEnemiesRoutine());
				}
			}
		}
	}


	private IEnumerator SpawnEnemiesRoutine()
	{
		Singleton<GameManager>.Instance.GetMob().WaveWarning();
		yield return new WaitForSeconds(WARNING_TIME);
		Singleton<GameManager>.Instance.GetMob().WaveStarted();
		// Cleared only after the warning delay. Update keeps seeing zero enemies during that delay
		// and would otherwise start more waves.
		warningShown = false;

		GroupsOfEnemiesToSpawn[] enemiesToSpawnPrefabs = null;
		if (waveCount == 0)
		{
			enemiesToSpawnPrefabs = enemiesToSpawnPrefabsTier1;
		}
		else if (waveCount == 1)
		{
			enemiesToSpawnPrefabs = enemiesToSpawnPrefabsTier2;
		}
		else if (waveCount == 2 || waveCount == 3)
		{
			enemiesToSpawnPrefabs = enemiesToSpawnPrefabsTier3;
		}
		else if (waveCount == 4 || waveCount == 5)
		{
			enemiesToSpawnPrefabs = enemiesToSpawnPrefabsTier4;
		}
		else if (waveCount == 6 || waveCount == 7)
		{
			enemiesToSpawnPrefabs = enemiesToSpawnPrefabsTier5;
		}
		else if (waveCount == 8)
		{
			enemiesToSpawnPrefabs = enemiesToSpawnPrefabsTier6;
		}
		else if (waveCount == 9)
		{
			enemiesToSpawnPrefabs = enemiesToSpawnPrefabsTier7;
		}

		// Picks one group at random from the current tier. Waves 0 and 1 use tiers 1 and 2, waves
		// 2–7 use tiers 3–5 two waves each, and waves 8 and 9 use tiers 6 and 7.
		int randomIndex = Random.Range(0, enemiesToSpawnPrefabs.Length);

		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.itemBomba, enemyDropSpot, 0.0f, false);
		Singleton<SoundManager>.Instance.PlaySound ("Items/sfx_item_usebomb", gameObject);

		// Generate spawn positions around the indicated spot in a SQUARE arrangement.
		Vector3 center = enemyDropSpot.transform.position;
		float mobsterDistance = 0.5f;

		// Spiral walk outward from the drop spot. Each group member takes the next cell, so 4
		// enemies land at offsets (0,0), (0.5,0), (0.5,0.5) and (0,0.5).
		int dx = 0, dz = -1, x = 0, z = 0;
		int side = Mathf.RoundToInt( Mathf.Sqrt(enemiesToSpawnPrefabs[randomIndex].group.Length) );
		int maxI = enemiesToSpawnPrefabs[randomIndex].group.Length;
		float maxX = side, maxZ = side;

		for (int i = 0; i < maxI; i++)
		{
			if (-maxX / 2 <= x && x <= maxX / 2 && -maxZ / 2 <= z && z <= maxZ / 2)
			{
			}
				
			GameObject enemyToInstantiate = enemiesToSpawnPrefabs[randomIndex].group[i];
			GameObject newEnemy = (GameObject)Instantiate(enemyToInstantiate);
			newEnemy.transform.rotation = enemyToInstantiate.transform.rotation;
			newEnemy.transform.localRotation = enemyToInstantiate.transform.rotation;
			newEnemy.transform.localScale = enemyToInstantiate.transform.localScale;
			newEnemy.rigidbody.velocity = Vector3.zero;
				
			newEnemy.transform.position = center + new Vector3((x * mobsterDistance), 0.0f, (z * mobsterDistance));
			newEnemy.transform.parent = enemyHolder.transform;
			newEnemy.tag = "Enemy";

			currentEnemies.Add(newEnemy.GetComponent<Enemy>());
			
			// The death handler is what drives the prize and the next wave, so every spawned enemy
			// needs a Unit component.
			newEnemy.GetComponent<Unit>().OnDeath += HandleOnEnemyDied;
			newEnemy.GetComponent<Unit>().AdjustAttack(difficultyTier);
			newEnemy.GetComponent<Unit>().AdjustDefense(difficultyTier);
			
			GlobalStuff.AddAndAdjustMiniMapMarker(newEnemy, Singleton<GameManager>.Instance.prefabs.minimap.enemy);


			// Set up parameters for next position in grid.
			bool corner = (x == z || ((x < 0 && (x == -z)) || ((x > 0) && (x == 1 - z))));
				
			if (corner)
			{
				// Alter step direction
				int temp = dx;
					
				dx = -dz;
				dz = temp;
			}
				
			// Calculate next grid position to instantiate mobster.
			x += dx;
			z += dz;
		}

		// The count rises only after the whole group exists. Prize logic reads this value, so it
		// holds the number of waves started so far.
		waveCount++;
		// Each wave is 0.25 tougher than the one before it, from 0 on the first wave to 2.25 on
		// the tenth.
		difficultyTier += 0.25f;
	}
	
	
	private void HandleOnEnemyDied (Actor deadActor)
	{
		// Resets the timer so that the next wave can be instantiated.
		enemyDropTimer = 0.0f;
		
		// The prize fires when the list empties, so each spawned enemy must be removed exactly
		// once.
		currentEnemies.Remove(deadActor.GetComponent<Enemy>());
		
		// Instantiate prize if last enemy killed.
		if (currentEnemies.Count == 0)
		{
			StartCoroutine(WaitAndInstantiatePrize());
		}
	}


	private IEnumerator WaitAndInstantiatePrize()
	{
		// Wait a while before opening the cage or creating a victory effect.
		yield return new WaitForSeconds(0.65f);

		// Report wave completed
		GA.API.Design.NewEvent ("Wave " + waveCount.ToString("##") + " Completed");
		
		// Spawn victory effect or upgrade cage.
		if (waveCount == LAST_WAVE_INDEX)
		{
			Singleton<GameManager>.Instance.GetMob().PropagateCheering(-1f);
			
			// Wait a little more and trigger the victory condition.
			yield return new WaitForSeconds(0.85f);
			Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.fadeOut);
			Singleton<SoundManager>.Instance.FadeOutMusic();			

			yield return new WaitForSeconds(4.5f);
			Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.victory);
		}
		else 
		{
			// Cages follow the 3rd, 6th and 9th cleared waves. The other waves drop items.
			if (waveCount % 3 == 0)
			{
				// Aumentar nivel de las jaulas cada 3 oleadas.
				yield return new WaitForSeconds(0.35f);
				Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_area_finished", gameObject);
			
				// Ceniza cayendo aunque es, a efectos prácticos, humo de caída.
				Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.diosHumoCaida, prizeDropSpot, 0.0f, false);
				
				yield return new WaitForSeconds(0.1f);
				
				// Create a cage at the prize spot.
				GameObject prizeInstantiatorGO = new GameObject();
				PrizeInstantiator prizeInstantiator = prizeInstantiatorGO.AddComponent<PrizeInstantiator>();
				prizeInstantiator.spawnCage = true;
				prizeInstantiatorGO.transform.position = prizeDropSpot.transform.position;
			}
			else
			{
				// Instantiate a bunch of items if a basic prize is to be given.
				yield return new WaitForSeconds(0.35f);
				Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_area_finished", gameObject);
				
				// Ceniza cayendo aunque es, a efectos prácticos, humo de caída.
				Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.diosHumoCaida, prizeDropSpot, 0.0f, false);
				
				yield return new WaitForSeconds(0.1f);

				// Lay out instances in square formation.
				int itemCount = Random.Range(1, 4);
				int dx = 0, dz = -1, x = 0, z = 0;
				int side = Mathf.RoundToInt( Mathf.Sqrt(itemCount) );
				int maxI = itemCount;
				float maxX = side, maxZ = side;
				
				for (int i = 0; i < maxI; i++)
				{
					if (-maxX / 2 <= x && x <= maxX / 2 && -maxZ / 2 <= z && z <= maxZ / 2)
					{
					}
					
					// Select a prized based on the chance of each prize.
					float randomItemType = Random.Range(0.0f, 1.0f);
					float acumChances = 0.0f;
					GameObject itemPrefab = null;
					
					// Weighted pick. Chances accumulate until the roll falls below the running
					// sum, so items earlier in the list win ties at their boundaries.
					for (int j = 0; itemPrefab == null; j++)
					{
						acumChances += Singleton<WorldGenerator>.Instance.constructors.itemInfo.items[j].chances;
						
						if (randomItemType < acumChances)
						{
							itemPrefab = Singleton<WorldGenerator>.Instance.constructors.itemInfo.items[j].prefab;
						}
					}
					
					// The prefab's own position is added as an offset from the prize spot. The
					// spiral uses a tighter 0.25 spacing here.
					Instantiate(itemPrefab, prizeDropSpot.transform.position + itemPrefab.transform.position + new Vector3((x * 0.25f), 0.0f, (z * 0.25f)), itemPrefab.transform.rotation);
					
					// Set up parameters for next position in grid.
					bool corner = (x == z || ((x < 0 && (x == -z)) || ((x > 0) && (x == 1 - z))));
					
					if (corner)
					{
						// Alter step direction
						int temp = dx;
						
						dx = -dz;
						dz = temp;
					}
					
					// Calculate next grid position to instantiate mobster.
					x += dx;
					z += dz;
				}
			}
		}
	}
}
