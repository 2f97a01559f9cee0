/*
 * Replaces this marker with a random prop prefab of its type for the current world, placed at the
 * marker's position under the same parent.
 */
using UnityEngine;

public class PropInstantiator : MonoBehaviour {
	public GenericPropType propType;

	public void Instantiate() 
	{
		int worldIndex = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		
		GameObject[] prefabs = null;
		
		// The last pair whose type matches wins.
		foreach(PropTypePrefabsPair pair in Singleton<WorldGenerator>.Instance.constructors.propDictionary.propPairsPerLevel[worldIndex].propTypePrefabsPair)
		{
			if(pair.propType == propType)
			{
				prefabs = pair.prefabs;
			}
		}
		
		// A missing pair or an empty prefab array logs a warning naming the type and spawns
		// nothing.
		if(prefabs != null && prefabs.Length > 0)
		{
			GameObject prop = Instantiate(prefabs[Random.Range(0, prefabs.Length)]) as GameObject;	
			prop.transform.position = transform.position;
			prop.transform.parent = transform.parent;
		}
		else
		{
			Debug.LogWarning("null prefab en propInstantiator with type " + propType.ToString());
		}
	}
	// Use this for initialization
	void Start () {
	
	}
}
