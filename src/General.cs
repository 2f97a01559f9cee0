using UnityEngine;

/// <summary>
/// Controlador de habilidad de unidad general.
/// </summary>
public class General : Hero 
{

	// Use this for initialization
	void Start () 
	{	
		// Only stats are set here. The ability, join and death hooks in this class do nothing.
		SetBasicStats(UnitTypes.HeroUnitCount, false);
	}
	
	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
	}
	
	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{		
	}
	
	
	void NewUnitContacted (Unit newUnit)
	{
	}

	void UnitDied(Actor dyingActor)
	{
	}
}
