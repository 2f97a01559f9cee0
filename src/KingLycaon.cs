using UnityEngine;

/// <summary>
/// Habilidad de unidad de King Lycaon
/// </summary>
public class KingLycaon : Hero 
{	
	
	private const int MOB_LIMIT_EXTENSION = 30;
	private const float MOB_SACRIFICE_PERCENTAGE = 0.30f;

	private bool playEffect;

	// Use this for initialization
	void Start()
	{
		SetBasicStats(UnitTypes.HeroKingLycaon, false);
		SetAttackMode(false);

		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraCantidadTurbaSube);
	}
	
	public override void Activate(bool playEffect)
    {
        // Stored before base.Activate so that ActivateAbility sees this call's value if it runs
        // from there.
        this.playEffect = playEffect;
        base.Activate(playEffect);
    }

	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().AdjustMobLimitExtension(MOB_LIMIT_EXTENSION);
		if(playEffect)
		{
			// Kills round(count × 0.3) members, e.g. 10 → 3 and 7 → 2. Deactivation removes only
			// the limit, not the losses.
			Singleton<GameManager>.Instance.GetMob().KillSomeMobsters(
				Mathf.RoundToInt(Singleton<GameManager>.Instance.GetMob().GetMobCount() * MOB_SACRIFICE_PERCENTAGE));
		}
	}
	
	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().AdjustMobLimitExtension(-MOB_LIMIT_EXTENSION);
	}
}
