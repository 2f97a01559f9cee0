/*
 * Inspector data: each PedestrianConstructor pairs a unit type with prefabs, amount and rarity;
 * PedestrianInfo lists these plus hero prefabs and population counts.
 */
using UnityEngine;
using System;

[Serializable]
public class PedestrianConstructor
{
		public UnitTypes	type;
		public int 			amount;
		public RarityType	rarity;
		public GameObject[]	prefabs;
}

/// <summary>
/// Variables for pedestrian generator.
/// </summary>
[Serializable]
public class PedestrianInfo : MonoBehaviour
{
		public PedestrianConstructor[]	pedestrians;
		public GameObject[] 			heroes;
		public int 						currentPedestrianPopulation;				
		public int 						maxPedestrianPopulation = 200;				
}
