using UnityEngine;

/// <summary>
/// Script de unidad especial de King Alexander.
/// </summary>
public class KingAlexanderTheGreat : Hero {

	private const int MOB_LIMIT_EXTENSION = 25;

	// Use this for initialization
	void Start()
	{
		SetBasicStats(UnitTypes.HeroKingAlexanderTheGreat, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraCantidadTurbaSube);
	}

	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		// The limit goes up by 25 here, and DeactivateAbility removes the same 25.
		Singleton<GameManager>.Instance.GetMob().AdjustMobLimitExtension(MOB_LIMIT_EXTENSION);
		Singleton<GameManager>.Instance.GetMob().isAlexanderPresent = true;
	}
	
	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().AdjustMobLimitExtension(-MOB_LIMIT_EXTENSION);
		Singleton<GameManager>.Instance.GetMob().isAlexanderPresent = false;
	}
}
