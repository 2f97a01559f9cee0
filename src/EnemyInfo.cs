using UnityEngine;

/// <summary>
/// Enemy prefabs for a spawn area.
/// </summary>
public class EnemyInfo : MonoBehaviour
{
	public EnemyConstructor[] enemies;
}

/// <summary>
/// One enemy kind: its prefabs (one is picked per spawn).
/// </summary>
[System.Serializable]
public class EnemyConstructor
{
	public UnitTypes type;
	public GameObject[] prefabs;
}
