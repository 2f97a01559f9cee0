/*
 * Serialized foliage settings: a foliage-to-buildings ratio and weighted prefab choices, whose
 * chances FoliagePopulator sums in order.
 */
using UnityEngine;

[System.Serializable]
public class FoliageInfo : MonoBehaviour
{
	public float foliageBuildingsRatio;
	public FoliageConstructor[] foliage;
}

[System.Serializable]
public class FoliageConstructor
{
	public float chances;
	public GameObject prefab;
}
