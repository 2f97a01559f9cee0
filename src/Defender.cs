/*
 * A RegularUnit that only loads the Defender stats on Start.
 */
using UnityEngine;

public class Defender : RegularUnit {

	void Start () {
		SetBasicStats (UnitTypes.Defender, false);
	} // Start ()
} // Defender
