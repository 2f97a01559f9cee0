using System;
using UnityEngine;

/// <summary>
/// Controlador de la unidad, siendo una unidad de tipo "jugable". Estas unidades suelen ser las de la turba.
/// </summary>
public class PlayerUnit: Unit
{
	/// <summary>
	/// Limite maximo de la barra de vida.
	/// </summary>
	protected int MAX_HEALTH_SCALE = 28;
	private GameObject playerMarker;
	private tk2dSprite healthBar;

	protected override void Awake()
	{
		base.Awake();
        
		// These state components are added here and destroyed in OnDestroy, so the two lists must
		// stay in step.
		unitStates.flyingAway = gameObject.AddComponent<FlyingAway>();
		unitStates.helpless = gameObject.AddComponent<Helpless>();
		unitStates.defending = gameObject.AddComponent<Defending>();
		unitStates.dashing = gameObject.AddComponent<Dashing>();

		OnDeath += TodayIDied;
	}

	/// <summary>
    /// Agrega la marca de jugador encima de la unidad si es que es la indicada para la unidad principal. Esta marca 
    /// suele sobresalir mucho más que las demás unidades de la turba.
    /// </summary>
    /// <param name="playerMarkerPrefab"></param>
    public void AddPlayerMarker(GameObject playerMarkerPrefab)
    {
        if (playerMarkerPrefab != null)
        {
			playerMarker = (GameObject)Instantiate (playerMarkerPrefab);
            playerMarker.transform.parent = gameObject.transform;
            playerMarker.transform.localScale = Vector3.one;
			// The prefab's own position acts as the marker's offset from the unit.
			playerMarker.transform.localPosition = playerMarkerPrefab.transform.position;
        }
    }

	protected override void OnDestroy() 
	{
		Destroy(unitStates.flyingAway);
		Destroy(unitStates.helpless);
		Destroy(unitStates.defending);
		Destroy(unitStates.dashing);

		base.OnDestroy();
	}
	protected virtual void TodayIDied(Actor actorToDie)
	{

		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadMuere, gameObject, 0f, false);

		if (healthBar != null)
		{
			// The bar sprite sits under the instantiated bar object, so its parent is destroyed to
			// remove the whole bar.
			Destroy(healthBar.gameObject.transform.parent.gameObject);
		}
		Destroy(playerMarker);
    }

	/// <summary>
	/// Actualiza la barra de vida.
	/// </summary>
	protected override void UpdateHealthBar()
	{
		// The bar appears only below half health. For example, 40 of 100 gives a bar at 0.4 width.
		if(currentHealth / GetMaxHealth() < 0.5f)
		{
			if(healthBar == null)
			{
				GameObject healthBarObject = 
					Instantiate(Singleton<GameManager>.Instance.prefabs.fxs.barraVidaUnidades) as GameObject;

				healthBarObject.transform.position = transform.position;
				// The bar is placed 0.2 above the collider's top along the unit's up axis, then
				// shifted 0.2 to the left.
				healthBarObject.transform.position += transform.up * (collider.bounds.max.y + 0.2f);
				healthBarObject.transform.position += transform.right * -0.2f;
				healthBarObject.transform.rotation = transform.rotation;
				
				// Parented so the bar follows the unit.
				healthBarObject.transform.parent = transform;

				healthBar = healthBarObject.GetComponentInChildren<UnitLifeBar>().scalableLifeBar;
			}

			Vector3 currentScale = healthBar.scale;

			currentScale.x = currentHealth / GetMaxHealth();

			healthBar.scale = currentScale;
		}
		else if(healthBar != null)
		{
			// Once health is back at half or more, the bar is removed. The Unity null check then
			// recreates it on the next drop.
			Destroy(healthBar.gameObject.transform.parent.gameObject);
		}
	}

	/// <summary>
	/// Reproduce el efecto de golpe recibido.
	/// </summary>
	/// <param name="target">GameObject objetivo.</param>
	/// <param name="hitDamage">Daño recibido.</param>
	/// <param name="isCritical">Si fue crítico el golpe.</param>
	protected override void PlayHitEffect(GameObject target, float hitDamage, bool isCritical)
	{
		if (isCritical)
		{
			Singleton<StatsManager>.Instance.CriticalScored();
		}
		
		Singleton<StatsManager>.Instance.TotalDamage(Mathf.RoundToInt(hitDamage));
		Singleton<StatsManager>.Instance.MaxDamage(Mathf.RoundToInt(hitDamage));
		
		if (isCritical)
		{
			Singleton<EffectsManager>.Instance.PlayNumberEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadAtacaNumeroCritico, gameObject, Mathf.RoundToInt(hitDamage));
		}
		else
		{
			Singleton<EffectsManager>.Instance.PlayNumberEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadAtacaNumero, gameObject, Mathf.RoundToInt(hitDamage));
		}

		base.PlayHitEffect(target, hitDamage, isCritical);
	}

	/// <summary>
	/// Obtiene el ataque actual.
	/// </summary>
	public override float GetAttack()
	{
		// Modifiers add rather than multiply, and the mob term is 1 when there is no mob. For
		// example, attack 10 with local modifier 0.4 and mob modifier 1 gives 14.
		return attack * 
			(attackLocalModifier +
			 (Singleton<GameManager>.Instance.GetMob() == null ? 
			  1f : Singleton<GameManager>.Instance.GetMob().GetAttackModifier()));
	}
	
	/// <summary>
	/// Obtiene la defensa actual
	/// </summary>
	public override float GetDefense()
	{
		return defense * 
			(defenseLocalModifier +
			 (Singleton<GameManager>.Instance.GetMob() == null ? 
			  1f : Singleton<GameManager>.Instance.GetMob().GetDefenseModifier()));
	}
	
	/// <summary>
	/// Obtiene la velocidad actual.
	/// </summary>
	public override float GetSpeed()
	{
		return speed * 
			(speedLocalModifier +
			 (Singleton<GameManager>.Instance.GetMob() == null ? 
			  1f : Singleton<GameManager>.Instance.GetMob().GetSpeedModifier()));
	}
	
	/// <summary>
	/// Obtiene la moral actual.
	/// </summary>
	public override float GetMorale()
	{
		return morale * 
			(moraleLocalModifier +
			 (Singleton<GameManager>.Instance.GetMob() == null ? 
			  1f : Singleton<GameManager>.Instance.GetMob().GetMoraleModifier()));
	}
	
	/// <summary>
	/// Obtiene la salud máxima actual.
	/// </summary>
	public override int GetMaxHealth()
	{
		// Rounded to the nearest even on halves. For example, 30 × 1.25 = 37.5 gives 38.
		return Mathf.RoundToInt(maxHealth * 
		    (maxHealthLocalModifier + 
			 (Singleton<GameManager>.Instance.GetMob() == null ? 
			  1f : Singleton<GameManager>.Instance.GetMob().GetMaxHealthModifier())));
	}

	/// <summary>
	/// Obtiene el radio de amenaza de la unidad.
	/// </summary>
	/// <returns>Radio de amenaza de la unidad.</returns>
	public override float GetThreatRadius()
	{
		// Threat radius has no local term. It is only scaled by the mob modifier, or 1 when there
		// is no mob.
		return threatRadius * 
			(Singleton<GameManager>.Instance.GetMob() == null ? 
			 1f : Singleton<GameManager>.Instance.GetMob().GetThreatRadiusModifier());
	}
}
