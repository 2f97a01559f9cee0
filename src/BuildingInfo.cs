/*
 * Inspector data only: building entries with size, chance, prefab and minimap marker, plus a
 * minimum occupied percentage.
 */
using UnityEngine;

[System.Serializable]
public class BuildingConstructor
{
    public int size;
    public float chances;
    public GameObject prefab;
    public GameObject miniMapMarker;
}

[System.Serializable]
public class BuildingInfo : MonoBehaviour
{
    public float minPercentageOccupied;
    public BuildingConstructor[] buildings;
}
