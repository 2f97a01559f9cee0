/*
 * Gives this hero a trigger sphere of radius 1.5 that adjusts attack, defense and morale by -0.25
 * each for units tagged Mobster or Leader inside it, and plays the song effect on them. Entering,
 * or joining the mob while in range, applies the penalty. Leaving, or a disband or death reported
 * by the mob while in range, adds the negated constants back and destroys the matching child
 * particle systems. ActivateAbility subscribes to the mob events and enables the sphere.
 * DeactivateAbility unsubscribes, disables the sphere and restores every mob actor or leader in
 * range.
 */
using UnityEngine;

/// <summary>
/// Script de habilidad especial de Narcisso.
/// </summary>
public class Narcissus : Hero {

	private const float AOE_DE_CANTO = 1.5f;

	/// <summary>
	/// These values are negative, so entering passes -0.25 to each Adjust call, and every restore
	/// path passes the negation, +0.25.
	/// </summary>
	private const float BONUS_DE_ATAQUE = -0.25f;
	private const float BONUS_DE_DEFENSA = -0.25f;
	private const float BONUS_DE_MORAL = -0.25f;

	private const string FX_DEL_CANTO = "fxUnidad_recibeCanto (UnityEngine.ParticleSystem)";

	private SphereCollider aoeSphere;

	/// <summary>
	/// Inicialización de unidad.
	/// </summary>
	void Start()
	{
		SetBasicStats(UnitTypes.HeroNarcissus, false);

		// The area is live from Start onward; deactivation switches it off until the next activation.
		aoeSphere = gameObject.AddComponent<SphereCollider>();
		aoeSphere.isTrigger = true;
		aoeSphere.radius = AOE_DE_CANTO;

		SetAttackMode(false);
	}

	/// <summary>
	/// Se le restauran las stats a las unidades que salen del area.
	/// </summary>
	void OnTriggerExit(Collider mobster)
	{
		// Only mob members and the leader count; any other collider passing through the trigger is
		// ignored.
		if (mobster.gameObject.tag == "Mobster" || mobster.gameObject.tag == "Leader")

		{	
			Unit mobsterUnit = mobster.GetComponent<Unit>();
			
			// These calls undo OnTriggerEnter: an entry of -0.25 followed by an exit of +0.25 nets
			// zero on each stat.
			mobsterUnit.AdjustAttack(-BONUS_DE_ATAQUE);
			mobsterUnit.AdjustDefense(-BONUS_DE_DEFENSA);
			mobsterUnit.AdjustMorale(-BONUS_DE_MORAL);
			
			// The effect instance is found by comparing ParticleSystem.ToString(), which gives the
			// object name followed by the type in parentheses, against FX_DEL_CANTO.
			ParticleSystem[] FXs = mobsterUnit.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem fxInstancia in FXs)
			{
				if(fxInstancia.ToString() == FX_DEL_CANTO)
				{
					GameObject.Destroy (fxInstancia.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Se le reducen las stats a las unidades que entran en el area.
	/// </summary>
	void OnTriggerEnter(Collider mobster)
	{
		if (mobster.gameObject.tag == "Mobster" || mobster.gameObject.tag == "Leader")
				
		{	
			Unit mobsterUnit = mobster.GetComponent<Unit>();
			
			mobsterUnit.AdjustAttack(BONUS_DE_ATAQUE);
			mobsterUnit.AdjustDefense(BONUS_DE_DEFENSA);
			mobsterUnit.AdjustMorale(BONUS_DE_MORAL);

			Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadRecibeCanto, mobsterUnit.gameObject, 0f, true);

		}
	}

	/// <summary>
	/// Runs on the mob's OnNewUnitAdded while active. It penalises a joining unit already within
	/// 1.5 of this hero, and the hero itself is excluded.
	/// </summary>
	void NewUnitContacted(Unit newUnit)
	{
		if(newUnit != this && Vector3.Distance(newUnit.gameObject.transform.position, 
			gameObject.transform.position) <= AOE_DE_CANTO)
		{
			newUnit.AdjustAttack(BONUS_DE_ATAQUE);
			newUnit.AdjustDefense(BONUS_DE_DEFENSA);
			newUnit.AdjustMorale(BONUS_DE_MORAL);
			
			
			Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadRecibeCanto, newUnit.gameObject, 0f, true);
		}
		
	}
	/// <summary>
	/// Bound to both OnUnitDisbanded and OnUnitDied. It restores a departing unit's stats only when
	/// that unit is still within range.
	/// </summary>
	void UnitLeaves(Unit lostUnit)
	{
		if(lostUnit != this && Vector3.Distance(lostUnit.gameObject.transform.position, 
			gameObject.transform.position) <= AOE_DE_CANTO)
		{
			
			lostUnit.AdjustAttack(-BONUS_DE_ATAQUE);
			lostUnit.AdjustDefense(-BONUS_DE_DEFENSA);
			lostUnit.AdjustMorale(-BONUS_DE_MORAL);
			
			ParticleSystem[] lostUnitFXs = lostUnit.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem fxInstancia in lostUnitFXs)
			{
				if(fxInstancia.ToString() == FX_DEL_CANTO)
				{
					GameObject.Destroy (fxInstancia.gameObject);
				}
			}
		}
		
	}

	/// <summary>
	/// Activa la habilidad de la unidad.
	/// </summary>
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;
		Singleton<GameManager>.Instance.GetMob().OnUnitDisbanded += UnitLeaves;
		Singleton<GameManager>.Instance.GetMob().OnUnitDied += UnitLeaves;
		if (aoeSphere != null)
		{
			aoeSphere.enabled = true;
		}
	}

	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;
		Singleton<GameManager>.Instance.GetMob().OnUnitDisbanded -= UnitLeaves;
		Singleton<GameManager>.Instance.GetMob().OnUnitDied -= UnitLeaves;
		if (aoeSphere != null)
		{
			aoeSphere.enabled = false;
		}
		
		// Uses straight-line distance instead of the now-disabled collider to pick which actors
		// get their stats restored.
		Actor[] allActors = Singleton<GameManager>.Instance.GetMob().GetAllActorsAndLeader();
		
		foreach(Actor actorInstancia in allActors)
		{
			if(Vector3.Distance(actorInstancia.gameObject.transform.position, 
				gameObject.transform.position) <= AOE_DE_CANTO)
			{
				actorInstancia.unit.AdjustAttack(-BONUS_DE_ATAQUE);
				actorInstancia.unit.AdjustDefense(-BONUS_DE_DEFENSA);
				actorInstancia.unit.AdjustMorale(-BONUS_DE_MORAL);
				
				ParticleSystem[] FXs = actorInstancia.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem fxInstancia in FXs)
				{
					if(fxInstancia.ToString() == FX_DEL_CANTO)
					{
						GameObject.Destroy(fxInstancia.gameObject);
					}
				}
			}
		}
	}
}
