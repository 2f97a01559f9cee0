/*
 * On start, sets this object's renderer material to the one paired with its road type for the
 * current world.
 */
using UnityEngine;

public class RoadInstantiator : MonoBehaviour {
	public GenericRoadType roadType;


	public void Instantiate(int worldIndex) 
	{
		
	}
	
	// Use this for initialization
	void Start () {
		int worldIndex = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		
		Material material = null;
		
		// The last match wins. With no match, the material stays null and is still assigned to the
		// renderer.
		foreach(RoadTypeMaterialPair pair in Singleton<WorldGenerator>.Instance.constructors.roadDictionary.roadPairsPerLevel[worldIndex].roadTypeMaterialPair)
		{
			if(pair.roadType == roadType)
			{
				material = pair.material;
			}
		}
		
		this.renderer.material = material;
	}
	
}
