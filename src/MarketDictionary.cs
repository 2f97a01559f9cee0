/*
 * Holds market prefabs in a serialized array, with no logic of its own.
 */
using UnityEngine;

public class MarketDictionary : MonoBehaviour {

	public GameObject[] marketsPerWorld;
}
