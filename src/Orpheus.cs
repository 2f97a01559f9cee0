using UnityEngine;

/// <summary>
/// Script de habilidad especial de Orpheus.
/// </summary>
public class Orpheus : HeroMusician
{
	// Use this for initialization
	public override void Start()
	{
		SetBasicStats(UnitTypes.HeroOrpheus, false);

		// Set before base.Start so the trigger sphere is built with radius 2.
		SONG_AREA_OF_EFFECT = 2f;
		ATTACK_BONUS = 0.4f;
		DEFENSE_BONUS = 0.4f;
		MORALE_BONUS = 0.4f;

		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);

		base.Start();
	}
}
