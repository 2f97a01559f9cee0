/*
 * Enemy whose Start loads its stats from UnitTypes.AresMinion.
 */
using UnityEngine;

public class AresMinion : Enemy 
{
	private void Start()
	{
		SetBasicStats(UnitTypes.AresMinion);	
	}
}
