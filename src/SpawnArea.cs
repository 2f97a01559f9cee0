/*
 * Spawns a configured set of enemies around the leader when it enters this trigger collider. For
 * each entry it picks an enemy constructor, at random or by type, and instantiates one of that
 * constructor's prefabs. The enemy is placed beside the leader at one of six screen-relative
 * offsets. Offsets and each enemy's threat radius scale with the main camera's distance to the
 * leader. With activateOnce set, only the first leader entry spawns anything.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Collider))]
public class SpawnArea : MonoBehaviour
{
    public EnemyInfo enemyInfo;
    public EnemyToSpawn[] enemiesToSpawn;
    public bool activateOnce = false;
    private bool activated = false;

    void GenerateEnemies(Vector3 origin)
    {

        for (int i = 0; i < enemiesToSpawn.Length; i++)
        {
            EnemyConstructor pullowConstructor = null;
            // RandomType draws uniformly from all constructors; any other type takes the first
            // matching constructor, so each requested type must appear in enemyInfo.enemies, since
            // the constructor is dereferenced below.
            if (enemiesToSpawn[i].type == UnitTypes.RandomType)
                pullowConstructor = enemyInfo.enemies[UnityEngine.Random.Range(0, enemyInfo.enemies.Length)];
            else
            {
                foreach (EnemyConstructor enemy in enemyInfo.enemies)
                {
                    if (enemy.type == enemiesToSpawn[i].type)
                    {
                        pullowConstructor = enemy;
                        break;
                    }
                }
            }

            GameObject[] enemyPrefabs = pullowConstructor.prefabs;

            GameObject enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, enemyPrefabs.Length)];

            //se coge el prefab aleatorio correspondiente a la lista de ese enemigo
            GameObject enemyGO = (GameObject)Instantiate(enemyPrefab);

            //se asigna la rotacion y la escala que tenia el enemigo cuando se creo el prefab
            enemyGO.transform.rotation = enemyPrefab.transform.rotation;
            enemyGO.transform.localRotation = enemyPrefab.transform.rotation;

            enemyGO.transform.localScale = enemyPrefab.transform.localScale;
            enemyGO.rigidbody.velocity = Vector3.zero;

            // The camera distance is the unit for the offsets: at distance 20, LeftTop lands 15
            // units toward -x and 10 toward -z.
            float distance = Vector3.Distance(Camera.mainCamera.transform.position, origin);
            // Posicionamiento
            //Pico lateral izdo arriba
            if (enemiesToSpawn[i].screenPos == ScreenPos.LeftTop)
            {
                // Top shifts toward -z and bottom toward +z; left and right shift 0.75 distance
                // toward -x or +x.
                Vector3 pos = origin;
                pos.x -= 0.75f * distance;
                pos.z -= 0.5f * distance;
                enemyGO.transform.position = pos;
            }
            //Centro lateral izqdo
            else if (enemiesToSpawn[i].screenPos == ScreenPos.LeftCenter)
            {
                Vector3 pos = origin;
                pos.x -= 0.75f * distance;
                enemyGO.transform.position = pos;
            }
            //Lateral Izqdo Base
            else if (enemiesToSpawn[i].screenPos == ScreenPos.LeftBottom)
            {
                Vector3 pos = origin;
                pos.x -= 0.75f * distance;
                pos.z += 0.5f * distance;
                enemyGO.transform.position = pos;
            }

            //Pico lateral dcho arriba
            if (enemiesToSpawn[i].screenPos == ScreenPos.RightTop)
            {
                Vector3 pos = origin;
                pos.x += 0.75f * distance;
                pos.z -= 0.5f * distance;
                enemyGO.transform.position = pos;
            }
            //Centro lateral dcho
            else if (enemiesToSpawn[i].screenPos == ScreenPos.RightCenter)
            {
                Vector3 pos = origin;
                pos.x += 0.75f * distance;
                enemyGO.transform.position = pos;
            }
            //Lateral Dcho Base
            else if (enemiesToSpawn[i].screenPos == ScreenPos.RightBottom)
            {
                Vector3 pos = origin;
                pos.x += 0.75f * distance;
                pos.z += 0.5f * distance;
                enemyGO.transform.position = pos;
            }

            enemyGO.tag = "Enemy";

            Actor actor = enemyGO.GetComponent<Actor>();
            // A threat radius of 0.5 at camera distance 20 becomes 10.
            actor.unit.SetThreatRadius(actor.unit.GetThreatRadius() * distance);

            enemyGO.name = UnitStatsManager.GetUnitStats(pullowConstructor.type).name;
            GlobalStuff.AddAndAdjustMiniMapMarker(enemyGO, Singleton<GameManager>.Instance.prefabs.minimap.enemy);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // This reduces to !activateOnce || !activated: repeating areas fire on every leader entry,
        // one-shot areas only on the first.
        if ((activateOnce && !activated) || !activateOnce)
        {
            if (other.gameObject.tag == "Leader")
            {
                GenerateEnemies(other.gameObject.transform.position);
                // Set only after a Leader triggered a spawn, so other colliders entering do not
                // use up a one-shot area.
                activated = true;
            }
        }
    }
}

[Serializable]
public class EnemyToSpawn
{
	public ScreenPos screenPos;
    /// <summary>
    /// The default RandomType makes an entry pick any constructor unless a type is set.
    /// </summary>
    public UnitTypes type = UnitTypes.RandomType;
}
