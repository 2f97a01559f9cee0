/*
 * A RegularUnit that only loads the LargeAnimal stats when it starts.
 */
using UnityEngine;

public class LargeAnimal: RegularUnit {

	void Start () {
		SetBasicStats (UnitTypes.LargeAnimal, false);
	} // Start ()
} // LargeAnimal
