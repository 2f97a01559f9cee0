using UnityEngine;

/// <summary>
/// Este script se encarga de las unidades cuyo rol de unidad es el de músico/cantor.
/// Éstas unidades afectan a las que entran en su área de efecto, subiendo temporalmente las stats.
/// El script maneja la detección de unidades cantadas, aplicándoles el efecto y manejando la animación
/// durante la duración del efecto.
/// </summary>
public class HeroMusician : Hero
{
	/// <summary>
	/// Radio del área de efecto de la canción usada.
	/// </summary>
    protected float SONG_AREA_OF_EFFECT = 1f;
    /// <summary>
    /// ParticleSystem.ToString() gives "name (Type)", so this only matches while the song effect
    /// object keeps this exact name. Renaming it leaves the effect on units after the bonus is
    /// removed.
    /// </summary>
    protected const string PARTICLE_SYSTEM_FX_NAME = "fxUnidad_recibeCanto (UnityEngine.ParticleSystem)";

    /// <summary>
    /// These bonuses default to 0 unless a subclass sets them before calling base.Start, as Orpheus
    /// does.
    /// </summary>
    protected float ATTACK_BONUS;
    protected float DEFENSE_BONUS;
    protected float MORALE_BONUS;

	/// <summary>
	/// Particulas que indican que la unidad esta actuando como musico.
	/// </summary>
	public GameObject FXDeArea;
	
	// Use this for initialization
	public virtual void Start () 
	{
		// The trigger radius is read once, here. A subclass must set SONG_AREA_OF_EFFECT before
		// base.Start, because later changes do not resize the sphere.
		SphereCollider mySphereCollider = gameObject.AddComponent<SphereCollider>();
		mySphereCollider.isTrigger = true;
		mySphereCollider.radius = SONG_AREA_OF_EFFECT;
		FXDeArea.SetActive(false);
		SetAttackMode(false);
	}
	
	/// <summary>
	/// Se encarga de cantarle a las unidades que entren a su área de efecto de canción.
	/// </summary>
	void OnTriggerEnter(Collider mobster)
	{
		// A destroyed musician gives no new bonus. OnTriggerExit has no such check, so existing
		// bonuses can still be taken back.
		if(!isDestroyed() && (mobster.gameObject.tag == "Mobster" || mobster.gameObject.tag == "Leader"))
		{		
			Unit mobsterUnit = mobster.GetComponent<Unit>();
						
			// The bonus list is keyed by unitName, so the trigger and NewUnitContacted never stack
			// the same bonus twice. Two heroes sharing a unitName give only one bonus.
			if(!mobsterUnit.GetCurrentMusicianBonuses().Contains(unitName))
			{
				mobsterUnit.AdjustAttack(ATTACK_BONUS);
				mobsterUnit.AdjustDefense(DEFENSE_BONUS);
				mobsterUnit.AdjustMorale(MORALE_BONUS);

				mobsterUnit.AddMusicianBonus(unitName);

				Singleton<EffectsManager>.Instance.PlayEffect(
					Singleton<GameManager>.Instance.prefabs.fxs.unidadRecibeCanto, mobsterUnit.gameObject, 0f, true);
			}
		}
	}
	
	/// <summary>
	/// Se le deja de cantar a la unidad al momento en que se aleja del área de efecto.
	/// </summary>
	void OnTriggerExit(Collider mobster)
	{
		if(mobster.gameObject.tag == "Mobster" || mobster.gameObject.tag == "Leader")
		{
			Unit mobsterUnit = mobster.GetComponent<Unit>();
						
			if(mobsterUnit.GetCurrentMusicianBonuses().Contains(unitName))
			{
				// Each value is the exact negative of what was added on enter. The bonus fields
				// must not change while any unit holds the bonus.
				mobsterUnit.AdjustAttack(-ATTACK_BONUS);
				mobsterUnit.AdjustDefense(-DEFENSE_BONUS);
				mobsterUnit.AdjustMorale(-MORALE_BONUS);
				
				mobsterUnit.RemoveMusicianBonus(unitName);	

				// Every matching effect under the unit is destroyed, not just the first one.
				ParticleSystem[] FXs = mobsterUnit.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem fxInstancia in FXs)
				{
					if(fxInstancia.ToString() == PARTICLE_SYSTEM_FX_NAME)
					{
						GameObject.Destroy(fxInstancia.gameObject);
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// Cantarle a las unidades nuevas que se nos unen.
	/// </summary>
	void NewUnitContacted(Unit newUnit)
	{
		// This covers units that join the mob while already in range. The distance test stands in
		// for the sphere radius.
		if(newUnit != this && Vector3.Distance(newUnit.gameObject.transform.position, 
			gameObject.transform.position) <= SONG_AREA_OF_EFFECT && 
			!newUnit.GetCurrentMusicianBonuses().Contains(unitName))
		{
			newUnit.AdjustAttack(ATTACK_BONUS);
			newUnit.AdjustDefense(DEFENSE_BONUS);
			newUnit.AdjustMorale(MORALE_BONUS);

			newUnit.AddMusicianBonus(unitName);

			Singleton<EffectsManager>.Instance.PlayEffect(
				Singleton<GameManager>.Instance.prefabs.fxs.unidadRecibeCanto, newUnit.gameObject, 0f, true);
		}
	}

	/// <summary>
	/// Cuando una unidad se separa de la turba, si está cerca deja de cantarle.
	/// </summary>
	void UnitLeaves(Unit lostUnit)
	{
		if(lostUnit != this && Vector3.Distance(lostUnit.gameObject.transform.position, 
			gameObject.transform.position) <= SONG_AREA_OF_EFFECT && 
			lostUnit.GetCurrentMusicianBonuses().Contains(unitName))
		{
			lostUnit.AdjustAttack(-ATTACK_BONUS);
			lostUnit.AdjustDefense(-DEFENSE_BONUS);
			lostUnit.AdjustMorale(-MORALE_BONUS);
			
			lostUnit.RemoveMusicianBonus(unitName);
			
			ParticleSystem[] lostUnitFXs = lostUnit.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem fxInstancia in lostUnitFXs)
			{
				if(fxInstancia.ToString() == PARTICLE_SYSTEM_FX_NAME)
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
		// UnitLeaves handles both disbanding and death. DeactivateAbility must unsubscribe these
		// same three handlers.
		Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded += NewUnitContacted;
		Singleton<GameManager>.Instance.GetMob().OnUnitDisbanded += UnitLeaves;
		Singleton<GameManager>.Instance.GetMob().OnUnitDied += UnitLeaves;
		FXDeArea.SetActive(true);
	}
	
	/// <summary>
	/// Desactiva la habilidad de la unidad.
	/// </summary>
	protected override void DeactivateAbility()
	{
		// This guard lets deactivation run during teardown, when the mob or this object may
		// already be gone.
		if(Singleton<GameManager>.Instance.GetMob() != null && gameObject != null)
		{
			Singleton<GameManager>.Instance.GetMob().OnNewUnitAdded -= NewUnitContacted;
			Singleton<GameManager>.Instance.GetMob().OnUnitDisbanded -= UnitLeaves;
			Singleton<GameManager>.Instance.GetMob().OnUnitDied -= UnitLeaves;
					
			// Only actors in range at this moment lose the bonus. The Contains check skips units
			// that never received it.
			Actor[] allActors = Singleton<GameManager>.Instance.GetMob().GetAllActorsAndLeader();
			
			foreach(Actor actorInstancia in allActors)
			{
				if(Vector3.Distance(actorInstancia.gameObject.transform.position, 
					gameObject.transform.position) <= SONG_AREA_OF_EFFECT &&
					actorInstancia.unit.GetCurrentMusicianBonuses().Contains(unitName))
				{
					actorInstancia.unit.AdjustAttack(-ATTACK_BONUS);
						actorInstancia.unit.AdjustDefense(-DEFENSE_BONUS);
						actorInstancia.unit.AdjustMorale(-MORALE_BONUS);

						actorInstancia.unit.RemoveMusicianBonus(unitName);

					ParticleSystem[] FXs = actorInstancia.GetComponentsInChildren<ParticleSystem>();
					foreach(ParticleSystem fxInstancia in FXs)
					{
						if(fxInstancia.ToString() == PARTICLE_SYSTEM_FX_NAME)
						{
							GameObject.Destroy(fxInstancia.gameObject);
						}
					}
				}
			}
			
			FXDeArea.SetActive(false);
		}
	}

}
