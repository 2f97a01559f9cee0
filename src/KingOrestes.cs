using UnityEngine;

/// <summary>
/// Script de unidad especial de King Orestes.
/// </summary>
public class KingOrestes : Hero {
	
	private const int MOB_LIMIT_EXTENSION = 10;
	
	// Use this for initialization
	void Start()
	{
		SetBasicStats(UnitTypes.HeroKingOrestes, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraCantidadTurbaSube);
	}
	
	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		// Adds 10 to the limit. DeactivateAbility subtracts the same 10, so the pair must stay
		// equal.
		Singleton<GameManager>.Instance.GetMob().AdjustMobLimitExtension(MOB_LIMIT_EXTENSION);
	}
	
	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().AdjustMobLimitExtension(-MOB_LIMIT_EXTENSION);
	}
}
