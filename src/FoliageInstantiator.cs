/*
 * On start, reskins this object's tk2d sprite, and its animator if it has one, with the collection
 * and animation library assigned to its foliage type for the current world. The current sprite and
 * clip names are kept.
 */
using UnityEngine;

public class FoliageInstantiator : MonoBehaviour {
	public GenericFoliageType foliageType;


	public void Instantiate(int worldIndex) 
	{
	
	}
	
	// Use this for initialization
	void Start () {
		int worldIndex = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		
		tk2dSpriteCollectionData spriteCollectionData = null;
		tk2dSpriteAnimation spriteAnimation = null;
		
		// The last matching pair wins. With no match, both references stay null.
		foreach(FoliageTypeMaterialPair pair in Singleton<WorldGenerator>.Instance.constructors.foliageDictionary.foliagePairsPerLevel[worldIndex].foliageTypeMaterialPair)
		{
			if(pair.foliageType == foliageType)
			{
				spriteCollectionData = pair.collectionData;
				spriteAnimation = pair.animation;
			}
		}


		tk2dSpriteAnimator spriteAni = GetComponent<tk2dSpriteAnimator>();

		if(spriteAni != null)
		{
			// Stopped before its library is replaced; the current clip is restarted by name
			// afterwards, so the new library needs a clip with that name.
			spriteAni.Stop();
			spriteAni.Library = spriteAnimation;
		}

		tk2dSprite sprite = GetComponent<tk2dSprite>();
		// Sets the sprite by its current name in the new collection, so that collection needs a
		// sprite with the same name.
		sprite.SetSprite(spriteCollectionData, sprite.CurrentSprite.name);

		if(spriteAni != null)
		{
			spriteAni.Play(spriteAni.CurrentClip.name);
		}
	}

}
