using UnityEngine;

/// <summary>
/// Controlador de habilidad de King Minos.
/// </summary>
public class KingMinos : Hero 
{
	
	private const int MOB_LIMIT_EXTENSION = 15;
	
	// Use this for initialization
	void Start()
	{
		SetBasicStats(UnitTypes.HeroKingMinos, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraCantidadTurbaSube);
	}
	
	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		// Adds 15 to the limit. DeactivateAbility subtracts the same 15, so the pair must stay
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
