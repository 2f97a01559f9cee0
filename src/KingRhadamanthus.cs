using UnityEngine;

/// <summary>
/// Controlador de habilidad de unidad de King Rhadamanthus.
/// </summary>
public class KingRhadamanthus : Hero 
{
	
	private const int MOB_LIMIT_EXTENSION = 15;

	/// <summary>
	/// Inicialización de unidad.
	/// </summary>
	void Start()
	{
		SetBasicStats(UnitTypes.HeroKingRhadamanthus, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraCantidadTurbaSube);
	}
	
	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		// Attack mode is turned off only when the ability activates, not at spawn, and
		// deactivation leaves it as is.
		SetAttackMode(false);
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
