/*
 * Base class for heroes that join the player's mob. Activate gives the hero full health, makes it
 * impossible to disband and starts a loop that teleports it back near the mob. It then either
 * applies the subclass ability at once or, when an effect is requested, queues a showcase with
 * EffectsManager; when that manager reports this hero, HeroShowcaseRoutine lifts it, restores its
 * physics, activates the ability and spawns the auras. Death and disbanding both call
 * DeactivateAbility, so each subclass undoes there what ActivateAbility changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

public abstract class Hero : PlayerUnit
{
	/// <summary>
	/// Seconds between checks in CheckDistanceFromLeader.
	/// </summary>
	protected float distanceCheckRate = 3;
	protected float checkDistance = 3;
	
	/// <summary>
	/// Prefabs that subclasses fill in Start. Auras are attached to the hero after activation;
	/// buffs are played on each buff target, the first during the showcase and the rest after.
	/// </summary>
	protected List<GameObject> auraList = new List<GameObject>();
	protected List<GameObject> buffList = new List<GameObject>();
	/// <summary>
	/// Spawned aura effects, kept so they can be destroyed when the hero dies.
	/// </summary>
	protected List<ParticleSystem> auraInstanceList = new List<ParticleSystem>();

	public override void Activate(bool playEffect)
	{
		base.Activate(playEffect);
		
		OnDisband += TodayIDisbanded;
		
		StartCoroutine(CheckDistanceFromLeader());

		morale = 1;

		isIndisbandable = true;
		currentHealth = GetMaxHealth();

		// With an effect, flocking, collision and gravity stay off until the showcase routine
		// lifts the hero and restores them; the ability also waits for the showcase.
		if (playEffect)
		{
			myActor.flockingBehaviour.isActive = false;
			collider.isTrigger = true;
			rigidbody.useGravity = false;
			
			Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.heroeAnexado, gameObject);
			
			Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_unit_acquire_gen_1", gameObject);
			
			Singleton<GameManager>.Instance.GetMob().PropagateCheering(1);
			
			Singleton<EffectsManager>.Instance.OnHeroShowcased += HeroShowcased;
			Singleton<EffectsManager>.Instance.AddHeroForShowcase(gameObject, buffList.ToArray());	
		}
		else
		{
			ActivateAbility();
		}
	}
	
	
	
	/// <summary>
	/// Units that receive the buff effects: the whole mob plus its leader, unless a subclass
	/// overrides this.
	/// </summary>
	protected virtual Actor[] GetBuffTargets()
	{
		return Singleton<GameManager>.Instance.GetMob().GetAllActorsAndLeader();
	}
	
	
	private void HeroShowcased(GameObject heroShowcased)
	{
		// The event fires for every showcased hero, so only this hero's own showcase starts the
		// routine; unsubscribing makes it run once.
		if (heroShowcased == gameObject)
		{	
			Singleton<EffectsManager>.Instance.OnHeroShowcased -= HeroShowcased;
		
			StartCoroutine(HeroShowcaseRoutine());
		}
	}
	
	
	
	private IEnumerator HeroShowcaseRoutine()
	{
		Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.GetPlayerGUIInstance().heroIntro.transform.parent.gameObject.SetActive(true);
		Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.GetPlayerGUIInstance().heroIntro.text = unitName + " " + UnitStatsManager.GetUnitStats(unitClass).abiltyDescription;
		
		//buff the players units
		if (buffList.Count > 0)
		{
			Actor[] buffTargets = GetBuffTargets();
			foreach(Actor actor in buffTargets)
			{
				Singleton<EffectsManager>.Instance.PlayEffect(buffList[0], actor.gameObject);
			}
		}
		
		//give him the presentation effect
		Singleton<EffectsManager>.Instance.PlayUnparentedNameEffect(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.presentacion, gameObject, unitName);
		
		//putting him upwards
		float elapsedTime = 0;
		// Rises at 0.5 units per second for about one second, so roughly half a unit.
		do
		{
			transform.position += Vector3.up * Time.deltaTime * 0.5f;
			elapsedTime += Time.deltaTime;
			yield return null;
		} while (elapsedTime < 1f);
	
		
		// Undoes the settings made in Activate so the hero falls back and rejoins flocking.
		rigidbody.useGravity = true;
		collider.isTrigger = false;
		myActor.flockingBehaviour.isActive = true;
		
		//waiting for the presentation effect to go up the hero
		yield return new WaitForSeconds(1);
		
		//activating him (aura)
		ActivateAbility();
		
		foreach (GameObject auraPrefab in auraList)
		{
			ParticleSystem auraInstance;
			// Each aura sits 0.01 units above the hero and is stored for removal on death.
			Singleton<EffectsManager>.Instance.PlayEffect(out auraInstance, auraPrefab, gameObject, Vector3.up * 0.01f);
			auraInstanceList.Add(auraInstance);
		}
		
		//Play all the other buffs
		for (int i = 1; i < buffList.Count; i++)
		{
			// Starts at 1 because the first buff already played; targets are fetched again since
			// the mob may have changed during the waits.
			Actor[] currentBuffTargets = GetBuffTargets();
			foreach(Actor actor in currentBuffTargets)
			{
				Singleton<EffectsManager>.Instance.PlayEffect(buffList[i], actor.gameObject);
			}
		}


		yield return new WaitForSeconds(1f);
		
		Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.GetPlayerGUIInstance().heroIntro.transform.parent.gameObject.SetActive(false);
	}
	

	protected override void TodayIDied(Actor actorToDie)
	{
		// The ability is removed and mob stats recomputed before the base death handling runs.
		DeactivateAbility();
		Singleton<GameManager>.Instance.GetMob().UpdateUnitStats();
		if (auraInstanceList.Count > 0)
		{
			foreach (ParticleSystem auraInstance in auraInstanceList)
			{
				// Entries may already be destroyed, so null ones are skipped.
				if (auraInstance != null)
				{
					Destroy(auraInstance.gameObject);
				}
			}
		}
		base.TodayIDied(actorToDie);
	}
	
	protected virtual void TodayIDisbanded(Actor actorToDisband, bool playEffect)
	{
		DeactivateAbility();
	}
	
	
	protected abstract void ActivateAbility();
	protected abstract void DeactivateAbility();
	
	
	IEnumerator CheckDistanceFromLeader()
	{
		// Runs every distanceCheckRate seconds until the hero is dying.
		while (GetCurrentState() != unitStates.dying)
		{

			if (unitActive)
			{
				//check if I should teleport back to the leader
				if (Singleton<GameManager>.Instance.GetMob().steerMode != global::SteerMode.snake && Vector3.Distance(transform.position, Singleton<GameManager>.Instance.GetMob().GetChaseePos()) > 18)
				{
					// Outside snake steering, a hero more than 18 units from the chased position
					// is moved to the closest free spot outside the screen around that position.
					transform.position = GlobalStuff.GetClosestFreeSpaceOutsideScreen(Singleton<GameManager>.Instance.GetMob().GetChaseePos());
				}
			}
			
			yield return new WaitForSeconds(distanceCheckRate);
		}
	}
}
