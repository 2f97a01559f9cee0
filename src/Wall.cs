/*
 * A building that always reports itself as indestructible.
 */
using UnityEngine;

public class Wall : Building { 

	public override bool IsIndestructible()
	{
		return true;
	}
}
