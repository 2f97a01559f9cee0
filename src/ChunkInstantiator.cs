/*
 * Holds serialized prefab arrays by content category, with no logic of its own.
 */
using UnityEngine;

public class ChunkInstantiator : MonoBehaviour {
	
	public GameObject[] buildings;
	public GameObject[] props;
	public GameObject[] enemies;
	public GameObject[] hazards;
	public GameObject[] roads;
	public GameObject[] foliage;
}
