/*
 * Inspector-tunable ranges for world size, city count and land share, plus a running city counter.
 */
using UnityEngine;

[System.Serializable]
public class WorldInfo : MonoBehaviour {
    public int worldMinSize = 5;
    public int worldMaxSize = 7;

    public int minCityCount = 2;
    public int maxCityCount = 3;
    public int currentCityCount = 0;

    public float landPercentage = 0.8f;
}
