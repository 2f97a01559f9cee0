/*
 * Same per-world layout as the building tables, but keyed by enemy type. EnemyDictionary holds one
 * EnemyPairsPerLevel per world index, and each of those holds one EnemyTypePrefabsPair per enemy
 * type. EnemyInstantiator picks a random prefab from the matching pair at the current world index.
 */
using UnityEngine;

[System.Serializable]
public class EnemyTypePrefabsPair
{
	public GenericEnemyType enemyType;
	public GameObject[] prefabs;
	
	public EnemyTypePrefabsPair (GenericEnemyType enemyType, GameObject[] prefabs)
	{
		this.enemyType = enemyType;
		this.prefabs = prefabs;
	}
}

[System.Serializable]
public class EnemyPairsPerLevel
{
	/// <summary>
	/// Three default pairs, one per enemy type, each with null prefabs until assigned in the
	/// editor.
	/// </summary>
	public EnemyTypePrefabsPair[] enemyTypePrefabsPair = new EnemyTypePrefabsPair[]
	{
		new EnemyTypePrefabsPair(GenericEnemyType._Melee, null),
		new EnemyTypePrefabsPair(GenericEnemyType._Distancia, null),
		new EnemyTypePrefabsPair(GenericEnemyType._Especial, null),

	};
}

public class EnemyDictionary : MonoBehaviour {

	/// <summary>
	/// Thirteen per-world entries by default, indexed by GameManager's current world index.
	/// </summary>
	public EnemyPairsPerLevel[] enemyPairsPerLevel = new EnemyPairsPerLevel[]
	{
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel(),
		new EnemyPairsPerLevel()
	};

}
