using UnityEngine;

/// <summary>
/// Controlador de habilidad de King Midas.
/// </summary>
public class KingMidas : Hero {

	private const float TIEMPO_AUREO = 5f;
	private const int MOB_LIMIT_EXTENSION = 15;

	// Use this for initialization
	void Start()
	{
		SetBasicStats(UnitTypes.HeroKingMidas, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraCantidadTurbaSube);
	}

	/// <summary>
	/// Ataca al objetivo.
	/// </summary>
	public override void AttackTarget()
	{
		// Without a target, no paralysis is applied and the base attack is skipped.
		if (myTarget != null)
		{
			// The target is frozen for 5 seconds before the normal attack resolves.
			myTarget.SetParalizedState(TIEMPO_AUREO);
			base.AttackTarget();
		}
	}

	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		// The limit goes up by 15, and deactivation removes the same amount.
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
