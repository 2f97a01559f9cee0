/*
 * Runs an enemy that explodes some time after it dies and crushes everything around it when it
 * attacks. Start subscribes HandleOnDeath to OnDeath, which starts the DeathExplosion coroutine.
 * That coroutine flashes the sprite red and white and shakes the body faster and harder for about
 * 7.5 s. It then plays a blast effect, damages every tagged collider within 2 units and hides the
 * sprite. Finally it shows the separate destroyed object. While alive, AttackTarget refills the
 * shared areaAttackTargets list through FindAreaAttackTargets and damages every entry, so Start
 * must create that list before the first attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Automaton : Enemy
{
	private const float EXPLOSION_RADIUS = 2f;
	private const float EXPLOSION_DAMAGE = 25f;
	private const float SHAKE_STRENGTH = .05f;
	private const float SHAKE_TIME = .45f;
	
	/// <summary>
	/// Object shown in place of the sprite once the explosion has played out; it is detached from
	/// this object before being activated.
	/// </summary>
	public GameObject destroyed;
	
	void Start()
	{
		OnDeath += HandleOnDeath;
		// Created here because FindAreaAttackTargets calls Clear on it, which would fail on a null
		// list.
		areaAttackTargets = new List<IDestructible>();
	}
	
	void HandleOnDeath (Actor actor)
	{
		StartCoroutine(DeathExplosion());
	}
	
	/// <summary>
	/// The countdown speeds up in four phases: 8 waits of 0.5 s (4 s), 8 of 0.25 s (2 s), 10 of 0.1
	/// s (1 s) and 10 of SHAKE_STRENGTH, 0.05 s (0.5 s), for 7.5 s in all. The shake amount per
	/// axis grows from 0.05 × 0.5 = 0.025 to 0.0375, then 0.0425, then the full 0.05, while the
	/// colour alternates red and white on each step.
	/// </summary>
	IEnumerator DeathExplosion()
	{
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.5f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.75f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.75f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.75f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.5f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.75f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.75f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.75f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.25f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.75f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.1f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.85f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.1f);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.85f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.red;
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.85f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.red;
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.85f, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(.1f);
		myActor.sprite.color = Color.red;
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH*.85f, "delay", 0, "time", SHAKE_TIME));
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		iTween.ShakePosition(gameObject, iTween.Hash("amount", Vector3.one*SHAKE_STRENGTH, "delay", 0, "time", SHAKE_TIME));
		myActor.sprite.color = Color.red;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		myActor.sprite.color = Color.white;
		
		yield return new WaitForSeconds(SHAKE_STRENGTH);
		
		// The returned effect length sets the final pause below, so the destroyed object appears
		// only partway into the blast effect.
		float effectTime = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.hazardBarril, gameObject.transform.position, 0f);
		
		// Every collider within EXPLOSION_RADIUS (2 units) takes the same 25 damage regardless of
		// its distance from the centre, and no attacker is passed. Enemies, player units and props
		// are all hit.
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, EXPLOSION_RADIUS);
		foreach(Collider hitCollider in hitColliders)
		{
			if(hitCollider.tag == "Enemy")
			{
				if(hitCollider.gameObject.GetComponent<Unit>().TakeDamage(null, EXPLOSION_DAMAGE, false) == AttackResult.Kill)
				{
				}
			}
			else if(hitCollider.tag == "Prop")
			{
				Prop prop = hitCollider.gameObject.GetComponent<Prop>();
				// Props that are already destroyed are skipped so they are not damaged again.
				if(prop != null && !prop.isDestroyed())
					prop.TakeDamage(null, EXPLOSION_DAMAGE, false);
			}
			else if(hitCollider.tag == "Mobster" || hitCollider.tag == "Leader")
			{
				hitCollider.gameObject.GetComponent<Unit>().TakeDamage(null, EXPLOSION_DAMAGE, false);
			}
		}
		
		Singleton<GameManager> .Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
		Singleton<SoundManager>.Instance.PlaySound("Items/sfx_item_usebomb", gameObject);
		// Only the sprite is hidden, so this object and its coroutine stay alive for the wait
		// below.
		myActor.sprite.gameObject.SetActive(false);
		// For example, an effect time of 1.5 s gives a 0.3 s pause before the wreck appears.
		yield return new WaitForSeconds(effectTime * .2f);
		// Detached first so the wreck keeps its world position and is no longer tied to this
		// object's transform or active state.
		destroyed.transform.parent = null;
		destroyed.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Returns the first qualifying player unit in the order OverlapSphere reports them, not the
	/// nearest one. When isBlinded is set nothing qualifies, so the result is null.
	/// </summary>
	public override IDestructible FindTarget ()
	{

		Collider[] objs = Physics.OverlapSphere(this.gameObject.transform.position, threatRadius);
		
		foreach(Collider obj in objs)
		{
			if(obj.gameObject.tag == "Leader" || obj.gameObject.tag == "Mobster")
			{
				Unit playerUnit = obj.gameObject.GetComponent<Unit>();
				if(!playerUnit.IsStealthModeActive() && !isBlinded)
				{
					return playerUnit;
				}
			}
		}
		
		return null;
	}
	
	public override void FindAreaAttackTargets (float range)
	{
		// Cleared on each call so that targets from an earlier attack do not get hit again.
		areaAttackTargets.Clear();
		Collider[] objs = Physics.OverlapSphere(this.gameObject.transform.position, range);
		
		foreach(Collider obj in objs)
		{
			if(obj.gameObject.tag == "Mobster" || obj.gameObject.tag == "Leader" || obj.gameObject.tag == "Prop")
			{
				// Objects with a Unit component are filtered by stealth and blindness. Tagged
				// objects without one are added as props even while blinded, so a blinded
				// Automaton still damages props but no units.
				Unit unit = obj.gameObject.GetComponent<Unit>();
				if(unit != null)
				{
					if(!unit.IsStealthModeActive() && !isBlinded)
					{
						areaAttackTargets.Add(unit);
					}
				}
				else
				{
					areaAttackTargets.Add(obj.gameObject.GetComponent<Prop>());
				}
			}
		}
	}
	
	public override void AttackTarget ()
	{
		FindAreaAttackTargets(GetAttackRadius());
		foreach(IDestructible target in areaAttackTargets)
		{
			// CalcDamage is called separately for each target rather than once per swing.
			float damage = CalcDamage();
			if(target.GetGameObject().tag == "Prop" || target.GetGameObject().tag == "Building")
			{
				// Props take triple damage, so a base roll of 10 becomes 30.
				damage *= 3f;
			}
			target.TakeDamage(this, damage, false);
		}
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.ApolloPisoton,gameObject, 0, false);
		Singleton<GameManager> .Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
	}
}
