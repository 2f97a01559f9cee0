using UnityEngine;

/// <summary>
/// Controlador de habilidad de unidad Snake.
/// </summary>
public class Snake : Hero 
{

	private const float THREAT_RADIUS_INCREMENT = 1.25f;

	// Use this for initialization
	void Start () 
	{	
		SetBasicStats(UnitTypes.HeroSnake, false);
	}
	
	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		// Activation passes 1.25.
		Singleton<GameManager>.Instance.GetMob().SetThreatRadiusModifier(THREAT_RADIUS_INCREMENT);
	}
	
	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{
		// Takes back what activation added.
		Singleton<GameManager>.Instance.GetMob().SetThreatRadiusModifier(-THREAT_RADIUS_INCREMENT);
	}
	
	
	void NewUnitContacted (Unit newUnit)
	{
	}

	void UnitDied(Actor dyingActor)
	{
	}
}
