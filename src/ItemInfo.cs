/*
 * Serialized item settings: a prop chance and weighted item choices, each with a type, a chance
 * and a prefab.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfo : MonoBehaviour
{
	public float propChance;
	public ItemConstructor[] items;
}

[System.Serializable]
public class ItemConstructor
{
	public itemType itemType;
	public float chances;
	public GameObject prefab;

}
