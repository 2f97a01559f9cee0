/*
 * Holds, per world, the building prefabs for each footprint type, as serialized arrays that the
 * Unity editor can fill in. BuildingDictionary keeps one BuildingPairsPerLevel per world index.
 * Each of those lists one BuildingTypePrefabsPair per GenericBuildingType, and every pair starts
 * with a null prefab array. BuildingInstantiator reads the entry at the current world index and
 * picks a random prefab from the pair whose type matches its own.
 */
using UnityEngine;

[System.Serializable]
public class BuildingTypePrefabsPair
{
	/// <summary>
	/// Key used by the instantiators' linear search. Nothing stops two pairs in one level from
	/// sharing a type.
	/// </summary>
	public GenericBuildingType buildingType;
	/// <summary>
	/// Candidate prefabs for this footprint. One is chosen at random per spawn, so it needs at
	/// least one element before use.
	/// </summary>
	public GameObject[] prefabs;
	
	public BuildingTypePrefabsPair (GenericBuildingType buildingType, GameObject[] prefabs)
	{
		this.buildingType = buildingType;
		this.prefabs = prefabs;
	}
}

[System.Serializable]
public class BuildingPairsPerLevel
{
	/// <summary>
	/// Default layout of 19 pairs, one per listed footprint, each with null prefabs until assigned.
	/// A footprint type not listed here is never matched by a lookup.
	/// </summary>
	public BuildingTypePrefabsPair[] buildingTypePrefabsPair = new BuildingTypePrefabsPair[]
	{
		new BuildingTypePrefabsPair(GenericBuildingType._1x1, null),
		new BuildingTypePrefabsPair(GenericBuildingType._1x2, null),
		new BuildingTypePrefabsPair(GenericBuildingType._1x3, null),
		new BuildingTypePrefabsPair(GenericBuildingType._1x4, null),
		new BuildingTypePrefabsPair(GenericBuildingType._1x5, null),
		new BuildingTypePrefabsPair(GenericBuildingType._1x7, null),
		new BuildingTypePrefabsPair(GenericBuildingType._2x1, null),
		new BuildingTypePrefabsPair(GenericBuildingType._2x2, null),
		new BuildingTypePrefabsPair(GenericBuildingType._2x3, null),
		new BuildingTypePrefabsPair(GenericBuildingType._2x4, null),
		new BuildingTypePrefabsPair(GenericBuildingType._3x1, null),
		new BuildingTypePrefabsPair(GenericBuildingType._3x2, null),
		new BuildingTypePrefabsPair(GenericBuildingType._3x3, null),
		new BuildingTypePrefabsPair(GenericBuildingType._3x4, null),
		new BuildingTypePrefabsPair(GenericBuildingType._4x1, null),
		new BuildingTypePrefabsPair(GenericBuildingType._5x1, null),
		new BuildingTypePrefabsPair(GenericBuildingType._5x5, null),
		new BuildingTypePrefabsPair(GenericBuildingType._7x1, null),
		new BuildingTypePrefabsPair(GenericBuildingType._7x5, null),
	};
}
public class BuildingDictionary : MonoBehaviour
{

	/// <summary>
	/// Thirteen per-world entries by default, indexed by GameManager's current world index. With
	/// the default length, any index from 0 to 12 is valid.
	/// </summary>
	public BuildingPairsPerLevel[] buildingPairsPerLevel = new BuildingPairsPerLevel[]
	{
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel(),
		new BuildingPairsPerLevel()
	};
}
