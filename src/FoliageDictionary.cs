/*
 * Maps each foliage type, per world, to a tk2d sprite collection and animation library rather than
 * to prefabs. FoliageDictionary holds one FoliagePairsPerLevel per world index.
 * FoliageInstantiator swaps its sprite's collection and its animator's library for the pair
 * matching its type at the current world index.
 */
using UnityEngine;

[System.Serializable]
public class FoliageTypeMaterialPair
{
	public GenericFoliageType foliageType;
	public tk2dSpriteCollectionData collectionData;
	public tk2dSpriteAnimation animation;
	
	public FoliageTypeMaterialPair (GenericFoliageType foliageType, tk2dSpriteCollectionData collectionData, tk2dSpriteAnimation animation)
	{
		this.foliageType = foliageType;
		this.collectionData = collectionData;
		this.animation = animation;
	}
}

[System.Serializable]
public class FoliagePairsPerLevel
{
	/// <summary>
	/// One default pair for the atlas type, with collection and animation null until assigned.
	/// </summary>
	public FoliageTypeMaterialPair[] foliageTypeMaterialPair = new FoliageTypeMaterialPair[]
	{
		new FoliageTypeMaterialPair(GenericFoliageType._AtlasFoliage, null, null)
	};
}

public class FoliageDictionary : MonoBehaviour {

	/// <summary>
	/// Thirteen per-world entries by default, indexed by GameManager's current world index.
	/// </summary>
	public FoliagePairsPerLevel[] foliagePairsPerLevel = new FoliagePairsPerLevel[]
	{
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel(),
		new FoliagePairsPerLevel()
	};

}
