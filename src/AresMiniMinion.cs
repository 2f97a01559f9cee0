/*
 * An Enemy that, on Start, loads its basic stats for the AresMiniMinion unit type.
 */
using UnityEngine;

public class AresMiniMinion : Enemy 
{
	private void Start() 
	{
		SetBasicStats(UnitTypes.AresMiniMinion, false);
	}
}
