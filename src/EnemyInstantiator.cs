/*
 * On start, spawns a random enemy prefab of this marker's type for the current world, at the
 * marker's position and under the marker's parent.
 */
using UnityEngine;

public class EnemyInstantiator : MonoBehaviour {
	public GenericEnemyType enemyType;


	public void Instantiate(int worldIndex) 
	{
	
	}
	
	// Use this for initialization
	void Start () {
		
		int worldIndex = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		
		GameObject[] prefabs = null;
		
		// The last pair whose type matches wins. Indexing below needs that pair to have at least
		// one prefab.
		foreach(EnemyTypePrefabsPair pair in Singleton<WorldGenerator>.Instance.constructors.enemyDictionary.enemyPairsPerLevel[worldIndex].enemyTypePrefabsPair)
		{
			if(pair.enemyType == enemyType)
			{
				prefabs = pair.prefabs;
			}
		}
		
		// The int overload of Random.Range excludes its upper bound, so every prefab index from 0
		// to Length-1 can be picked.
		GameObject enemy = Instantiate(prefabs[Random.Range(0, prefabs.Length)]) as GameObject;		
		enemy.transform.position = transform.position;
		enemy.transform.parent = transform.parent;
	}

}
