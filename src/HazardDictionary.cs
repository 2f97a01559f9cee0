/*
 * Same per-world layout as the other dictionaries, keyed by hazard type. HazardDictionary holds
 * one HazardPairsPerLevel per world index, and each of those holds one HazardTypePrefabsPair per
 * hazard type. HazardInstantiator picks a random prefab from the matching pair at the current
 * world index.
 */
using UnityEngine;

[System.Serializable]
public class HazardTypePrefabsPair
{
	public GenericHazardType hazardType;
	public GameObject[] prefabs;
	
	public HazardTypePrefabsPair (GenericHazardType hazardType, GameObject[] prefabs)
	{
		this.hazardType = hazardType;
		this.prefabs = prefabs;
	}
}

[System.Serializable]
public class HazardPairsPerLevel
{
	/// <summary>
	/// Three default pairs, one per hazard type, each with null prefabs until assigned.
	/// </summary>
	public HazardTypePrefabsPair[] hazardTypePrefabsPair = new HazardTypePrefabsPair[]
	{
		new HazardTypePrefabsPair(GenericHazardType._Hinder, null),
		new HazardTypePrefabsPair(GenericHazardType._Harm, null),
		new HazardTypePrefabsPair(GenericHazardType._Kill, null)
	};
}

public class HazardDictionary : MonoBehaviour {

	/// <summary>
	/// Thirteen per-world entries by default, indexed by GameManager's current world index.
	/// </summary>
	public HazardPairsPerLevel[] hazardPairsPerLevel = new HazardPairsPerLevel[]
	{
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel(),
		new HazardPairsPerLevel()
	};

}
