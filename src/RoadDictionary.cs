/*
 * Maps each road piece type, per world, to a material rather than to prefabs. RoadDictionary holds
 * one RoadPairsPerLevel per world index, and each of those holds one RoadTypeMaterialPair per road
 * type. RoadInstantiator assigns the material from the pair matching its type at the current world
 * index to its own renderer.
 */
using UnityEngine;

[System.Serializable]
public class RoadTypeMaterialPair
{
	/// <summary>
	/// Key matched by RoadInstantiator's linear search; if two pairs share a type, the later one
	/// wins.
	/// </summary>
	public GenericRoadType roadType;
	/// <summary>
	/// Material applied to the road piece's renderer; null until assigned in the editor.
	/// </summary>
	public Material material;
	
	public RoadTypeMaterialPair (GenericRoadType roadType, Material material)
	{
		this.roadType = roadType;
		this.material = material;
	}
}

[System.Serializable]
public class RoadPairsPerLevel
{
	/// <summary>
	/// Fifteen default pairs, one per listed road type, each with a null material until assigned. A
	/// road type not listed here is never matched.
	/// </summary>
	public RoadTypeMaterialPair[] roadTypeMaterialPair = new RoadTypeMaterialPair[]
	{
		new RoadTypeMaterialPair(GenericRoadType._AnexoPasto, null),
		new RoadTypeMaterialPair(GenericRoadType._Calle, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleCentro, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleCierre, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleCostado, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleEsquina, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleEsquinaInvertida, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleTransicion, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleVertical, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleVerticalCierre, null),
		new RoadTypeMaterialPair(GenericRoadType._CalleVerticalTransicion, null),
		new RoadTypeMaterialPair(GenericRoadType._Camino, null),
		new RoadTypeMaterialPair(GenericRoadType._CaminoCierre, null),
		new RoadTypeMaterialPair(GenericRoadType._CaminoEsquina, null),
		new RoadTypeMaterialPair(GenericRoadType._CaminoT, null)
	};
}
public class RoadDictionary : MonoBehaviour {

	/// <summary>
	/// Thirteen per-world entries by default, indexed by GameManager's current world index, so each
	/// world can give its roads their own materials.
	/// </summary>
	public RoadPairsPerLevel[] roadPairsPerLevel = new RoadPairsPerLevel[]
	{
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel(),
		new RoadPairsPerLevel()
	};

}
