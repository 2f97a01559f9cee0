/*
 * On start, spawns a random hazard prefab of this marker's type for the current world, at the
 * marker's position and under the marker's parent.
 */
using UnityEngine;

public class HazardInstantiator : MonoBehaviour {
	public GenericHazardType hazardType;


	public void Instantiate(int worldIndex) 
	{
	
	}
	
	// Use this for initialization
	void Start () {
		
		int worldIndex = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		
		GameObject[] prefabs = null;
		
		// The last pair whose type matches wins. Indexing below needs that pair to have at least
		// one prefab.
		foreach(HazardTypePrefabsPair pair in Singleton<WorldGenerator>.Instance.constructors.hazardDictionary.hazardPairsPerLevel[worldIndex].hazardTypePrefabsPair)
		{
			if(pair.hazardType == hazardType)
			{
				prefabs = pair.prefabs;
			}
		}
		
		// The int overload of Random.Range excludes its upper bound, so every index from 0 to
		// Length-1 can be chosen.
		GameObject hazard = Instantiate(prefabs[Random.Range(0, prefabs.Length)]) as GameObject;		
		hazard.transform.position = transform.position;
		hazard.transform.parent = transform.parent;
	}

}
