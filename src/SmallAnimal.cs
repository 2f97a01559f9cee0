/*
 * A RegularUnit that loads the SmallAnimal stats on Start, with attack mode off.
 */
using UnityEngine;

public class SmallAnimal: RegularUnit {

	void Start () {
		SetBasicStats (UnitTypes.SmallAnimal, false);
		SetAttackMode (false);
	} // Start ()
} // SmallAnimal
