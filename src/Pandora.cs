/*
 * Hero with only a special-ability aura; its ability methods are empty, so activation changes no
 * stats.
 */
using UnityEngine;

public class Pandora : Hero
{
	public const string PANDORAS_SECRET = "Hope";
	
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroPandora, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}

	protected override void ActivateAbility(){}

	protected override void DeactivateAbility(){} 
}
