/*
 * Runs successive enemy waves and starts the next only after every enemy of the current one has
 * died. A unique entry spawns its prefabs once at the origin; other entries spawn them once per
 * spawn point. Spawning waits 5 s before the first prefab and 2 s after each one. Deaths are
 * counted through each unit's OnDeath event, and a text object shows the wave number and remaining
 * enemies every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaveList
{
    public GameObject[] wave;
    public bool unique;
}

public class WaveGenerator : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public WaveList[] waveList;
    private float enemyInterval = 2f;
    private float waveInterval = 5f;
    private int waveIndex;
    private int waveEnemyCount;
    private int waveEnemyTotal;
    private GUITextWindow timerText;
    private GameObject enemyHolder;
    // Use this for initialization
    void Start()
    {
        enemyHolder = GameObject.Find("EnemyHolder");
        if (enemyHolder == null)
        {
            enemyHolder = new GameObject();
            enemyHolder.name = "EnemyHolder";
            enemyHolder.transform.position = Vector3.zero;
        }


        GameObject timerGO = (GameObject)Instantiate(Singleton<GameManager>.Instance.prefabs.timer);
        timerText = timerGO.GetComponent<GUITextWindow>();

        waveIndex = 0;
        waveEnemyCount = 0;
        waveEnemyTotal = GetWaveEnemyTotal();
        StartCoroutine(SpawnWave());
    }

    void Update()
    {
        // Shows a one-based wave number; the remaining count is the wave total minus the deaths
        // counted so far.
        timerText.textMesh.text = "Wave: " + (waveIndex + 1) + " / Enemies remaining: " + (waveEnemyTotal - waveEnemyCount);
    }

    int GetWaveEnemyTotal()
    {
        // A unique wave of 3 prefabs needs 3 deaths; a normal wave of 3 prefabs with 4 spawn
        // points needs 12.
        if (waveList[waveIndex].unique)
            return waveList[waveIndex].wave.Length;
        return (waveList[waveIndex].wave.Length) * spawnPoints.Length;
    }

    IEnumerator SpawnWave()
    {
        // The coroutine waits before the first prefab and after each one, so a 3-prefab wave
        // finishes after 5 + 3 × 2 = 11 s.
        yield return new WaitForSeconds(waveInterval);
        foreach (GameObject enemyPrefab in waveList[waveIndex].wave)
        {
            if (waveList[waveIndex].unique)
            {
                InstanciarYUbicar(enemyPrefab, Vector3.zero);
            }
            else
            {
                foreach (GameObject spawnPoint in spawnPoints)
                {
                    InstanciarYUbicar(enemyPrefab, spawnPoint.transform.position);
                }
            }


            yield return new WaitForSeconds(enemyInterval);
        }
    }

    void InstanciarYUbicar(GameObject enemyPrefab, Vector3 pos)
    {
        // Every prefab needs a Unit component, because its OnDeath drives wave progression.
        GameObject go1 = (GameObject)Instantiate(enemyPrefab);
        go1.transform.position = pos;
        go1.transform.parent = enemyHolder.transform;

        GlobalStuff.AddAndAdjustMiniMapMarker(go1, Singleton<GameManager>.Instance.prefabs.minimap.enemy);

        Unit unit1 = go1.GetComponent<Unit>();
        unit1.OnDeath += new ActorEventHandler(EnemyDied);
    }

    void EnemyDied(Actor deadEnemy)
    {
        waveEnemyCount++;
        if (waveEnemyCount >= waveEnemyTotal)
        {
            // The last entry has no wave after it, so waveIndex stays on it.
            if (waveIndex + 1 >= waveList.Length)
                return;
            // The counter is reset and the total recomputed before the coroutine starts, so Update
            // shows the new wave's full count during its lead-in.
            waveIndex++;
            waveEnemyCount = 0;
            waveEnemyTotal = GetWaveEnemyTotal();
            StartCoroutine(SpawnWave());
        }
    }
}
