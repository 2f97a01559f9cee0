/*
 * Enemy whose Start loads its stats from UnitTypes.AresMiniMinion.
 */
using UnityEngine;

public class AresLeaderKiller : Enemy 
{
	private void Start()
	{
		SetBasicStats(UnitTypes.AresMiniMinion);	
	}
}
