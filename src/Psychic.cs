/*
 * Hero that catches projectiles instead of attacking. When a Projectile enters its trigger while
 * fewer than three are held, the projectile is frozen in place and the shield effect is shown for
 * one second, counted down in Update.
 */
using UnityEngine;

public class Psychic : Hero
{
	
	/// <summary>
	/// Number of projectiles currently frozen; it drops when one reports its destruction, which
	/// frees a slot.
	/// </summary>
	private int freezedObjectsCount;
	private const int MAX_FREEZED_OBJECTS = 3;

	private const float SHIELD_TIME = 1f;
	public GameObject shieldFX;
	
	private float shieldTimer;
	
	
	void Start ()
	{	
		SetBasicStats(UnitTypes.HeroPatanjali, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
		SetAttackMode(false);

		shieldFX.renderer.enabled = false;
	}
	
	
	
	void OnTriggerEnter(Collider other) 
	{
		if (freezedObjectsCount < MAX_FREEZED_OBJECTS && other.tag == "Projectile")
		{
			other.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			other.GetComponent<Projectile>().OnDestruction += ProjectileDestroyed;
			freezedObjectsCount++;
			shieldFX.renderer.enabled = true;
			shieldFX.animation.Play();
			// Each catch restarts the one-second display.
			shieldTimer = SHIELD_TIME;
		}
	}
	
	
	private void ProjectileDestroyed(GameObject rock)
	{
		freezedObjectsCount--;
	}
	
	
	
	
	
	void Update ()
	{
		if (shieldTimer > 0)
		{
			shieldTimer -= Time.deltaTime;
			if (shieldTimer <= 0)
			{
				shieldFX.renderer.enabled = false;
			}
		}
	}
	
	
	
	protected override void ActivateAbility(){}	

	
	
	protected override void DeactivateAbility(){}   
}
