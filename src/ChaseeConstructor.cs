/*
 * Serializable record pairing a unit type with its actor prefabs.
 */
using UnityEngine;

[System.Serializable]
public class ChaseeConstructor {
	public UnitTypes type;
	public Actor[] prefabs;
}
