/*
 * Holds serialized pedestrian and enemy constructor data for the inspector; Start does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SpawnerConstructors {
    public PedestrianInfo pedestrianInfo;
    public EnemyInfo enemyInfo;
}

public class Spawner : MonoBehaviour
{
    public SpawnerConstructors spawnerConstructors;
	// Use this for initialization
	void Start ()
    {
	
	}
	
}
