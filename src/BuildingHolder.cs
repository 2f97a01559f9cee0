/*
 * Swaps a placed scene object for a copy of its replacement prefab at the same position, rotation
 * and parent; the "(Clone)" check stops the copy from replacing itself.
 */
using UnityEngine;

public class BuildingHolder : MonoBehaviour {

    public GameObject replaceWithPrefab;
  
    private void Awake()
    {
        if(replaceWithPrefab != null && !gameObject.name.Contains("(Clone)"))
        {
            GameObject newObj = (GameObject)Instantiate(replaceWithPrefab, transform.position, transform.rotation);
            newObj.transform.parent = transform.parent;

            Destroy(gameObject);
        }
    }

}
