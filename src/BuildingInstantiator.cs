/*
 * Replaces this marker with a random building prefab of its footprint type for the current world,
 * placed at the marker's position under the same parent.
 */
using UnityEngine;

public class BuildingInstantiator : MonoBehaviour {
	public GenericBuildingType buildingType;

	public void Instantiate()
	{
		int worldIndex = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		
		GameObject[] prefabs = null;
		
		// The whole list is scanned, so if two pairs share a type the last one wins. The indexing
		// below needs a matching pair with a non-empty prefab array.
		foreach(BuildingTypePrefabsPair pair in Singleton<WorldGenerator>.Instance.constructors.buildingDictionary.buildingPairsPerLevel[worldIndex].buildingTypePrefabsPair)
		{
			if(pair.buildingType == buildingType)
			{
				prefabs = pair.prefabs;
			}
		}
		
		// Random.Range with int bounds excludes the upper bound, so 3 prefabs give index 0, 1 or
		// 2.
		GameObject building = Instantiate(prefabs[Random.Range(0, prefabs.Length)]) as GameObject;
		building.transform.position = transform.position;
		building.transform.parent = transform.parent;
	}
	// Use this for initialization
	void Start () {
	
	}
}
