using UnityEngine;

/// <summary>
/// Enemy prefabs for a world or spawn area, with a population cap.
/// </summary>
[System.Serializable]
public class EnemyInfo : MonoBehaviour
{
	public int maxEnemyPopulation;
	public EnemyConstructor[] enemies;
}

/// <summary>
/// One enemy kind: its prefabs (one is picked per spawn), spawn chance and group size.
/// </summary>
[System.Serializable]
public class EnemyConstructor
{
	public UnitTypes type;
	public GameObject[] prefabs;
	public int amount;
	public float chances;
}
