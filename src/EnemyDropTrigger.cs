/*
 * While an object tagged "Leader" stays inside this trigger, every five seconds it spawns a random
 * enemy prefab at the drop spot. Each enemy goes under a shared "EnemyHolder" object, gets a bomb
 * effect and sound, the "Enemy" tag and a minimap marker.
 */
using UnityEngine;

public class EnemyDropTrigger : MonoBehaviour 
{
		public GameObject[] enemiesToSpawnPrefabs;
		public GameObject 	enemyDropSpot;
	
		GameObject	enemyHolder;
		float		enemyDropTimer;
		bool		activated;
		const float enemyAltitude = 2.0f;
		const float enemySpawnTime = 5.0f;
	
		void Start()
		{
				// Reuses the holder if another script already made one, so all dropped enemies
				// share a single parent.
				enemyHolder = GameObject.Find("EnemyHolder");
				
				if(enemyHolder == null)
		 		{
						enemyHolder = new GameObject("EnemyHolder");
						enemyHolder.transform.position = Vector3.zero;
				}
		}
		
		void OnTriggerEnter(Collider other)
		{
				if(other.gameObject.tag == "Leader")
				{
						activated = true;
						// Starts the timer at 4 of 5 seconds, so the first drop comes about one
						// second after entry; leaving stops drops.
						enemyDropTimer = enemySpawnTime-1;
				}
		}
	
		void OnTriggerExit(Collider other)
		{
				if(other.gameObject.tag == "Leader")
				{
						activated = false;
		}
		}
	
		void Update()
		{
				if(activated)
				{
						enemyDropTimer += Time.deltaTime;
						if(enemyDropTimer >= enemySpawnTime)
						{								
								// Reset to zero so later drops come a full five seconds apart.
								enemyDropTimer = 0f;
								// The integer Random.Range excludes its max, so with three prefabs
								// it picks index 0, 1 or 2.
								GameObject enemyPrefab = enemiesToSpawnPrefabs[Random.Range(0, enemiesToSpawnPrefabs.Length)];
								GameObject newEnemy = (GameObject)Instantiate(enemyPrefab);
								newEnemy.transform.rotation = enemyPrefab.transform.rotation;
								newEnemy.transform.localRotation = enemyPrefab.transform.rotation;
								newEnemy.transform.localScale = enemyPrefab.transform.localScale;
								newEnemy.rigidbody.velocity = Vector3.zero;
								newEnemy.transform.position = new Vector3(enemyDropSpot.transform.position.x, enemyDropSpot.transform.position.y, enemyDropSpot.transform.position.z);
								newEnemy.transform.parent = enemyHolder.transform;

                //play the explosion sound and the dirt effect
                Singleton<EffectsManager>.Instance.PlayEffect(GameManager.Instance.prefabs.fxs.itemBomba, newEnemy, 0f, false);
                Singleton<SoundManager>.Instance.PlaySound("Items/sfx_item_usebomb", this.gameObject );

								newEnemy.tag = "Enemy";
                GlobalStuff.AddAndAdjustMiniMapMarker(newEnemy, GameManager.Instance.prefabs.minimap.enemy);
						}
				}
		}
}
