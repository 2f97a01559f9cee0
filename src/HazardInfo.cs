/*
 * Inspector data only: hazard prefabs with chance values and a maximum hazard count.
 */
using UnityEngine;

[System.Serializable]
public class HazardConstructor
{
    public float chances;
    public GameObject prefab;
}

[System.Serializable]
public class HazardInfo : MonoBehaviour
{
    public float maxHazardCount;
    public HazardConstructor[] hazard;
}
