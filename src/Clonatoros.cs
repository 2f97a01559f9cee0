using UnityEngine;

/// <summary>
/// Controlador de habilidad de unidad clonatoros.
/// </summary>
public class Clonatoros : Hero 
{
	
	// Use this for initialization
	void Start () 
	{
	}
		
	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;
	}
	
	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;
	}
	
	/// <summary>
	/// Se encarga de clonar las unidades que se nos unen.
	/// </summary>
	void NewUnitContacted (Unit newUnit)
	{
		// Only unit classes whose enum value is below 9 get a duplicate. All other classes join
		// without one.
		if ((int)newUnit.unitClass < 9) 
		{
    		Singleton<GameManager>.Instance.GetMob().AddUnitDuplicate(newUnit.myActor);
		}
	}
}
