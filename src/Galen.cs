/*
 * Healer hero healing 1 per second within radius 1 for up to 5 targets, using HeroHealer's
 * routines.
 */
using UnityEngine;

public class Galen : HeroHealer
{

	protected override void Start ()
	{
		SetBasicStats(UnitTypes.HeroGalen, false);
		
		healingFactor = 1f;
		healingradius = 1f;
		healingAmount = 5f;
		
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);

		base.Start();
	}
}
