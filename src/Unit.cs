using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every unit, hero, enemy and boss: stats from UnitStatsManager, health and damage
/// (IDestructible), a stack of IGameState components, facing, tk2d animation and the unit events.
/// </summary>
public class Unit : MonoBehaviour, IDestructible
{
	// Damage is divided by defense * DEFENSE_FACTOR, so defense 10 takes the hit as it comes and
	// defense 20 halves it.
	protected const float DEFENSE_FACTOR = 0.1f;
	protected const float CRITICAL_CHANCE = 0.1f;
	protected const float CRITICAL_MULTIPLIER = 2f;
	protected const float DEFENDING_DAMAGE_FACTOR = 0.25f;
	protected const float MORALE_DISTANCE_PENALTY = 0.05f;
	protected const float COLOR_ANIM_TIME = 0.15f;
	protected const float JUMP_FORCE = 300f;
	protected const float DRAG_SPEED_FACTOR = 10f;
	protected const float ORDER_RADIUS = 3f;

	// Serialized set-up, as placed on the prefab.
	public UnitTypes unitClass;
	public int prefabIndex;
	public Gender gender;
	public bool isStunneable = true;
	public Material leaderMaterial;

	[System.NonSerialized]
	public Actor myActor;
	[System.NonSerialized]
	public AnimationManager animationManager;
	[System.NonSerialized]
	public UnitStates unitStates;

	public float currentHealth;
	public string unitName = string.Empty;
	public string unitNickName = string.Empty;
	public string unitNameSuffix = string.Empty;
	public int mobOrder = 1;
	public bool unitInformationSet;
	public bool isBlinded;
	public bool isTargetedByGriffon;
	public HorizontalFacingDirection horizontalFacing = HorizontalFacingDirection.Left;
	public VerticalFacingDirection verticalFacing = VerticalFacingDirection.Front;

	public event ActorEventHandler OnDeath;
	public event ActorEventHandler OnActivate;
	protected event ActorEventHandler OnDeactivate;
	public event ActorEventHandler OnGroundHit;
	public event ActorEffectEventHandler OnDisband;
	public event UnitEventHandler OnBeingHit;
	public event UnitKillEventHandler OnKill;
	public event AttackEventHandler OnAttackFinished;
	public event SpecialAttackEventHandler OnSpecialAttackFinished;

	// Base stats (SetBasicStats) and the local modifiers that Adjust* moves; 0 means unmodified.
	protected float attack;
	protected float defense;
	protected float speed;
	protected float morale;
	protected float maxHealth;
	protected float threatRadius;
	protected float attackRadius;
	protected float attackLocalModifier;
	protected float defenseLocalModifier;
	protected float speedLocalModifier;
	protected float moraleLocalModifier;
	protected float maxHealthLocalModifier;

	protected IDestructible myTarget;
	protected List<IDestructible> areaAttackTargets = new List<IDestructible>();

	protected bool unitActive;
	protected bool isIndisbandable;
	protected bool isBureaucratized;
	protected bool canAddMobsters;
	protected bool attackMode = true;
	protected bool autoAttackOrdered;
	protected bool isInvulnerable;
	protected bool lastAttackCritical;
	protected Color baseColor = Color.white;
	protected bool isPlayingColorAnim;

	private IGameState currentState;
	private Stack<IGameState> stateStack = new Stack<IGameState>();
	private int animatorCount;
	private bool stateLocked;
	private int stateLockToken;
	private int invulnerabilityToken;
	private int level = 1;
	private float experience;
	private string uselessSkillName = string.Empty;
	private float uselessSkillValue;
	private List<string> musicianBonuses = new List<string>();
	private Material normalMaterial;

	#region set-up

	protected virtual void Awake()
	{
		myActor = GetComponent<Actor>();
		if (myActor != null && myActor.unit == null)
		{
			myActor.unit = this;
		}
		if (myActor != null && myActor.sprite != null)
		{
			baseColor = myActor.sprite.color;
		}

		tk2dSpriteAnimator[] animators = GetComponentsInChildren<tk2dSpriteAnimator>();
		animatorCount = animators.Length;
		animationManager = new AnimationManager(animators);

		// A clone already carries these state components, so existing ones are reused.
		unitStates.idle = GetOrAddState<Idle>();
		unitStates.running = GetOrAddState<Running>();
		unitStates.attacking = GetOrAddState<Attacking>();
		unitStates.dying = GetOrAddState<Dying>();
		unitStates.takingDamage = GetOrAddState<TakingDamage>();
		unitStates.paralyzed = GetOrAddState<Paralyzed>();
		unitStates.stunned = GetOrAddState<Stunned>();
		unitStates.hidden = GetOrAddState<Hidden>();
		unitStates.turningAround = GetOrAddState<TurningAround>();
		// Attack mode 0 hits once; Dying uses its own numbering (0 Idle, 1 Quick, 2 Underground,
		// 3 Falling). Subclasses may initialize them again in Start.
		unitStates.attacking.Initialize(0);
		unitStates.dying.Initialize((int)Dying.DeathModes.Idle);

		// Raw stats of the class set on the prefab, so classes that never call SetBasicStats still
		// have them. SetBasicStats in a subclass's Start replaces them.
		LoadStats(unitClass);
		currentHealth = maxHealth;

		if (myActor != null)
		{
			SetState(unitStates.idle);
		}
	}

	protected virtual void OnDestroy()
	{
	}

	private T GetOrAddState<T>() where T : Component
	{
		T state = GetComponent<T>();
		return state != null ? state : gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Takes the base figures of unitType from UnitStatsManager. Unless keepHealth is set, the unit
	/// is healed to its (modified) maximum.
	/// </summary>
	protected void SetBasicStats(UnitTypes unitType, bool keepHealth = false)
	{
		LoadStats(unitType);
		if (!keepHealth)
		{
			currentHealth = GetMaxHealth();
		}
		unitInformationSet = true;
	}

	private void LoadStats(UnitTypes unitType)
	{
		UnitStats stats = UnitStatsManager.GetUnitStats(unitType);
		unitClass = unitType;
		attack = stats.attack;
		defense = stats.defense;
		speed = stats.speed;
		morale = stats.morale;
		maxHealth = stats.maxHealth;
		threatRadius = stats.threatRadius;
		attackRadius = stats.attackRadius;
		mobOrder = stats.mobOrder;

		// Common units get a random identity; heroes, enemies and gods go by their class name.
		if (unitType < UnitTypes.Philosopher)
		{
			unitName = RandomNameGenerator.GetRandomName(gender);
			unitNickName = RandomNameGenerator.GetRandomNickName();
			unitNameSuffix = Random.Range(0f, 1f) < 0.1f ? GlobalStuff.IntToRoman(Random.Range(2, 10)) : string.Empty;
			uselessSkillName = RandomSkillGenerator.GetRandomSkill();
			uselessSkillValue = Random.Range(1, 100);
		}
		else
		{
			unitName = stats.name;
			unitNickName = string.Empty;
			unitNameSuffix = string.Empty;
		}
	}

	/// <summary>
	/// Copies this unit's identity, modifiers and health onto target (a duplicate of this unit).
	/// </summary>
	public void CustomClone(Unit target)
	{
		target.LoadSaveInfo(GetSaveInfo());
		target.gender = gender;
		target.currentHealth = currentHealth;
		target.unitName = unitName;
		target.unitNickName = unitNickName;
		target.unitNameSuffix = unitNameSuffix;
		target.uselessSkillName = uselessSkillName;
		target.uselessSkillValue = uselessSkillValue;
		target.attackLocalModifier = attackLocalModifier;
		target.defenseLocalModifier = defenseLocalModifier;
		target.speedLocalModifier = speedLocalModifier;
		target.moraleLocalModifier = moraleLocalModifier;
		target.maxHealthLocalModifier = maxHealthLocalModifier;
		target.musicianBonuses = new List<string>(musicianBonuses);
	}

	/// <summary>
	/// What a saved mob keeps of this unit (MobSaveInfo.unitList).
	/// </summary>
	public UnitSaveInfo GetSaveInfo()
	{
		UnitSaveInfo info = new UnitSaveInfo();
		info.unitClass = unitClass;
		info.prefabIndex = prefabIndex;
		info.mobOrder = mobOrder;
		return info;
	}

	public void LoadSaveInfo(UnitSaveInfo info)
	{
		if (info == null)
		{
			return;
		}
		unitClass = info.unitClass;
		prefabIndex = info.prefabIndex;
		mobOrder = info.mobOrder;
	}

	#endregion

	#region activation, disband and morale

	/// <summary>
	/// The unit joins the player's mob (enemies: their AI starts).
	/// </summary>
	public virtual void Activate(bool playEffect)
	{
		unitActive = true;
		if (OnActivate != null)
		{
			OnActivate(myActor);
		}
	}

	private void Deactivate()
	{
		unitActive = false;
		if (OnDeactivate != null)
		{
			OnDeactivate(myActor);
		}
	}

	/// <summary>
	/// The unit leaves the mob and becomes a pedestrian that can be coopted again. Heroes are
	/// indisbandable.
	/// </summary>
	public virtual void Disband()
	{
		if (isIndisbandable || !unitActive || isDestroyed())
		{
			return;
		}
		Deactivate();
		gameObject.tag = "Pedestrian";
		PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadDeserta, gameObject);
		if (OnDisband != null)
		{
			OnDisband(myActor, true);
		}
	}

	/// <summary>
	/// The unit leaves the mob without turning into a pedestrian (carried away by a griffon); the
	/// caller handles tag and physics.
	/// </summary>
	public void DisbandWithoutCooption()
	{
		if (!unitActive)
		{
			return;
		}
		Deactivate();
		if (OnDisband != null)
		{
			OnDisband(myActor, false);
		}
	}

	/// <summary>
	/// A morale roll: the unit stays when a random number falls under its morale, less a penalty
	/// for its distance from the closest moral center, and disbands otherwise.
	/// </summary>
	public void CheckMorale()
	{
		if (isIndisbandable || !unitActive || isDestroyed())
		{
			return;
		}
		float distance = Vector3.Distance(transform.position, GetMoralCenterPos());
		float chanceToStay = GetMorale() - distance * MORALE_DISTANCE_PENALTY;
		if (Random.Range(0f, 1f) > chanceToStay)
		{
			Disband();
		}
	}

	protected virtual Vector3 GetMoralCenterPos()
	{
		return transform.position;
	}

	public virtual void StartBureaucratization()
	{
		isBureaucratized = true;
	}

	public void StopBureaucratization()
	{
		isBureaucratized = false;
	}

	public bool IsBureaucratized()
	{
		return isBureaucratized;
	}

	protected void SetAttackMode(bool enabled)
	{
		attackMode = enabled;
	}

	#endregion

	#region stats

	public virtual float GetAttack()
	{
		return attack * (1f + attackLocalModifier);
	}

	public virtual float GetDefense()
	{
		return defense * (1f + defenseLocalModifier);
	}

	public virtual float GetSpeed()
	{
		return speed * (1f + speedLocalModifier);
	}

	public virtual float GetMorale()
	{
		return morale * (1f + moraleLocalModifier);
	}

	public virtual int GetMaxHealth()
	{
		return Mathf.RoundToInt(maxHealth * (1f + maxHealthLocalModifier));
	}

	public virtual float GetThreatRadius()
	{
		return threatRadius;
	}

	public float GetBaseAttack()
	{
		return attack;
	}

	public float GetBaseDefense()
	{
		return defense;
	}

	public float GetBaseSpeed()
	{
		return speed;
	}

	public float GetBaseMorale()
	{
		return morale;
	}

	public float GetAttackRadius()
	{
		return attackRadius;
	}

	public void SetThreatRadius(float radius)
	{
		threatRadius = radius;
	}

	// Adjust* move the local modifiers; callers undo them with the negated delta.
	public void AdjustAttack(float delta)
	{
		attackLocalModifier += delta;
	}

	public void AdjustDefense(float delta)
	{
		defenseLocalModifier += delta;
	}

	public void AdjustMorale(float delta)
	{
		moraleLocalModifier += delta;
	}

	public void AdjustMaxHP(float delta)
	{
		maxHealthLocalModifier += delta;
		if (currentHealth > GetMaxHealth())
		{
			currentHealth = GetMaxHealth();
		}
		UpdateHealthBar();
	}

	public void SetMaxHealth(int maxHealth)
	{
		this.maxHealth = maxHealth;
		maxHealthLocalModifier = 0f;
		if (currentHealth > maxHealth)
		{
			currentHealth = maxHealth;
		}
	}

	public void SetCurrentHealth(float health)
	{
		currentHealth = health;
		UpdateHealthBar();
	}

	public float GetCurrentHealthRatio()
	{
		int max = GetMaxHealth();
		return max > 0 ? currentHealth / max : 0f;
	}

	public int GetLevel()
	{
		return level;
	}

	/// <summary>
	/// Progress to the next level, from 0 to 1.
	/// </summary>
	public float GetCurrentExperience()
	{
		return experience;
	}

	public string GetUselessSkillName()
	{
		return uselessSkillName;
	}

	public float GetUselessSkillValue()
	{
		return uselessSkillValue;
	}

	public void AddMusicianBonus(string musicianName)
	{
		musicianBonuses.Add(musicianName);
	}

	public void RemoveMusicianBonus(string musicianName)
	{
		musicianBonuses.Remove(musicianName);
	}

	public List<string> GetCurrentMusicianBonuses()
	{
		return musicianBonuses;
	}

	/// <summary>
	/// Faster units get less drag: speed 10 gives drag 1.
	/// </summary>
	public void SetDragFromSpeed()
	{
		if (rigidbody != null)
		{
			rigidbody.drag = DRAG_SPEED_FACTOR / Mathf.Max(GetSpeed(), 1f);
		}
	}

	#endregion

	#region damage, healing and death

	public AttackResult TakeDamage(Unit attacker, float damageDealt, bool pierceDefense = false)
	{
		float damageTaken;
		return TakeDamage(attacker, damageDealt, out damageTaken, pierceDefense);
	}

	/// <summary>
	/// Damage is divided by defense * 0.1 unless pierceDefense; a defending unit takes a quarter of
	/// it and an invulnerable one none (Miss). The result is critical when the attacker's last
	/// CalcDamage rolled a critical.
	/// </summary>
	public AttackResult TakeDamage(Unit attacker, float damageDealt, out float damageTaken, bool pierceDefense = false)
	{
		damageTaken = 0f;
		if (isDestroyed() || currentState == unitStates.dying)
		{
			return AttackResult.Miss;
		}
		if (isInvulnerable)
		{
			PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadGolpeDefendido, gameObject);
			return AttackResult.Miss;
		}
		bool critical = attacker != null && attacker.lastAttackCritical;

		damageTaken = pierceDefense ? damageDealt : damageDealt / Mathf.Max(GetDefense() * DEFENSE_FACTOR, 0.1f);
		if (!pierceDefense && unitStates.defending != null && currentState == unitStates.defending)
		{
			damageTaken *= DEFENDING_DAMAGE_FACTOR;
			PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadGolpeDefendido, gameObject);
		}
		currentHealth -= damageTaken;
		UpdateHealthBar();

		if (currentHealth <= 0f)
		{
			Die(attacker);
			return critical ? AttackResult.CriticalKill : AttackResult.Kill;
		}

		if (OnBeingHit != null)
		{
			OnBeingHit(this);
		}
		TakeDamageState();
		return critical ? AttackResult.CriticalHit : AttackResult.Hit;
	}

	/// <summary>
	/// Reaction to a hit that did not kill: the hurt clip from idle or running, and a red flash.
	/// </summary>
	protected virtual void TakeDamageState()
	{
		if ((currentState == unitStates.idle || currentState == unitStates.running) && HasAnim(UnitAnimationClip.RECIBE_DANIO))
		{
			PushState(unitStates.takingDamage);
		}
		GameObject damageEffect = Singleton<GameManager>.Instance.prefabs.fxs.unidadRecibeDanio;
		if (Singleton<EffectsManager>.Instance != null && damageEffect != null
			&& !Singleton<EffectsManager>.Instance.IsEffectPlaying(damageEffect, gameObject))
		{
			PlayEffect(damageEffect, gameObject);
		}
		if (!isPlayingColorAnim && gameObject.activeInHierarchy)
		{
			StartCoroutine(PlayColorAnim(Color.red));
		}
	}

	/// <summary>
	/// Without a flag the heal is silent; with it the heal effect and sound play once at a time.
	/// </summary>
	public void HealDamage(float amount, bool showEffect = false)
	{
		if (isDestroyed() || currentState == unitStates.dying)
		{
			return;
		}
		currentHealth = Mathf.Min(currentHealth + amount, GetMaxHealth());
		UpdateHealthBar();
		GameObject healEffect = Singleton<GameManager>.Instance.prefabs.fxs.unidadRecibeCura;
		if (showEffect && healEffect != null && Singleton<EffectsManager>.Instance != null
			&& !Singleton<EffectsManager>.Instance.IsEffectPlaying(healEffect, gameObject))
		{
			PlayEffect(healEffect, gameObject);
			PlayUnitHealedSound();
		}
	}

	/// <summary>
	/// poisonDamage every second for poisonTime seconds, through defense.
	/// </summary>
	public void Poison(float poisonDamage, float poisonTime)
	{
		StartCoroutine(PoisonRoutine(poisonDamage, poisonTime));
	}

	private IEnumerator PoisonRoutine(float poisonDamage, float poisonTime)
	{
		for (float elapsed = 0f; elapsed < poisonTime && !isDestroyed(); elapsed += 1f)
		{
			yield return new WaitForSeconds(1f);
			TakeDamage(null, poisonDamage, true);
		}
	}

	public void AutoDeath()
	{
		if (isDestroyed() || currentState == unitStates.dying)
		{
			return;
		}
		currentHealth = 0f;
		UpdateHealthBar();
		Die(null);
	}

	/// <summary>
	/// Kills victim at once, counting it as this unit's kill.
	/// </summary>
	public void InstantKill(Actor victim)
	{
		if (victim == null || victim.unit == null || victim.unit.isDestroyed())
		{
			return;
		}
		victim.unit.currentHealth = 0f;
		victim.unit.UpdateHealthBar();
		victim.unit.Die(this);
		NotifyKill(victim.unit);
	}

	/// <summary>
	/// Health is already at or under 0. Dying is entered first, so OnDeath handlers see it.
	/// </summary>
	private void Die(Unit killer)
	{
		currentHealth = 0f;
		unitActive = false;
		if (unitStates.flyingAway != null && (currentState == unitStates.flyingAway || currentState == unitStates.helpless))
		{
			unitStates.dying.Initialize((int)Dying.DeathModes.Falling);
		}
		stateLocked = false;
		ForceState(unitStates.dying, false);
		PlayDeathSound();

		StatsManager stats = Singleton<StatsManager>.Instance;
		if (stats != null && !(this is Enemy))
		{
			if (gameObject.tag == "Leader")
			{
				stats.LeaderDead();
			}
			else if (gameObject.tag == "Mobster")
			{
				stats.MobsterDead();
			}
			if (killer != null)
			{
				stats.KilledBy(killer.unitClass, 1);
			}
		}
		if (OnDeath != null)
		{
			OnDeath(myActor);
		}
	}

	/// <summary>
	/// Dying has finished its routine: the body goes.
	/// </summary>
	public void DisappearanceNotice()
	{
		Destroy(gameObject);
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	public Vector3 GetPos()
	{
		return transform.position;
	}

	public bool isDestroyed()
	{
		return currentHealth <= 0f;
	}

	public bool IsIndestructible()
	{
		return isInvulnerable;
	}

	#endregion

	#region status effects

	public void SetParalizedState(float stunTime)
	{
		LockState(unitStates.paralyzed, stunTime, null);
	}

	public void SetStunState(float stunTime, GameObject fx)
	{
		LockState(unitStates.stunned, stunTime, fx);
	}

	/// <summary>
	/// Pushes a locking state (paralyzed, stunned) that refuses other states until the time is up
	/// and it pops itself. A new lock while locked only restarts the time.
	/// </summary>
	private void LockState(IGameState lockState, float time, GameObject fx)
	{
		if (!isStunneable || isDestroyed() || lockState == null || currentState == unitStates.dying)
		{
			return;
		}
		if (!stateLocked)
		{
			ForceState(lockState, true);
			stateLocked = true;
		}
		PlayEffect(fx, gameObject, time);
		StartCoroutine(ReleaseStateLock(++stateLockToken, time));
	}

	private IEnumerator ReleaseStateLock(int token, float time)
	{
		yield return new WaitForSeconds(time);
		if (token == stateLockToken && stateLocked)
		{
			stateLocked = false;
			if (currentState == unitStates.paralyzed || currentState == unitStates.stunned)
			{
				PopState();
			}
		}
	}

	public void SetInvulnerableState(float invulnerableTime, GameObject fx)
	{
		StartCoroutine(InvulnerabilityRoutine(++invulnerabilityToken, invulnerableTime, fx));
	}

	/// <summary>
	/// The shield item: no damage for duration seconds.
	/// </summary>
	public void SetInvulnerabilityMode(float duration)
	{
		SetInvulnerableState(duration, Singleton<GameManager>.Instance.prefabs.fxs.unidadEscudo);
	}

	private IEnumerator InvulnerabilityRoutine(int token, float time, GameObject fx)
	{
		isInvulnerable = true;
		PlayEffect(fx, gameObject, time);
		yield return new WaitForSeconds(time);
		if (token == invulnerabilityToken)
		{
			isInvulnerable = false;
			PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadEscudoFinaliza, gameObject);
		}
	}

	public void SetHelplessState()
	{
		SetState(unitStates.helpless);
	}

	public void StartDefend()
	{
		SetState(unitStates.defending);
	}

	public void StopDefend()
	{
		if (unitStates.defending != null && currentState == unitStates.defending)
		{
			SetState(unitStates.idle);
		}
	}

	public bool IsStealthModeActive()
	{
		return currentState == unitStates.hidden;
	}

	public void PerformJump()
	{
		if (rigidbody != null)
		{
			rigidbody.AddForce(Vector3.up * JUMP_FORCE);
		}
	}

	public void EndJump()
	{
		SetState(unitStates.idle);
	}

	#endregion

	#region targets and attacks

	/// <summary>
	/// The nearest visible opponent within the threat radius: player units for enemies, enemies
	/// for player units. Blinded units see nobody.
	/// </summary>
	public virtual IDestructible FindTarget()
	{
		if (isBlinded)
		{
			return null;
		}
		Unit closest = null;
		float closestDistance = float.MaxValue;
		foreach (Collider hit in Physics.OverlapSphere(transform.position, GetThreatRadius()))
		{
			Unit unit = VisibleOpponent(hit);
			float distance = unit != null ? Vector3.Distance(transform.position, unit.transform.position) : float.MaxValue;
			if (distance < closestDistance)
			{
				closest = unit;
				closestDistance = distance;
			}
		}
		return closest;
	}

	/// <summary>
	/// The unit of hit if it is a living, unhidden opponent (player units for enemies, enemies for
	/// player units); null otherwise.
	/// </summary>
	private Unit VisibleOpponent(Collider hit)
	{
		string hitTag = hit.gameObject.tag;
		bool opponent = this is Enemy ? (hitTag == "Mobster" || hitTag == "Leader") : hitTag == "Enemy";
		Unit unit = opponent ? hit.gameObject.GetComponent<Unit>() : null;
		return unit != null && unit != this && !unit.isDestroyed() && !unit.IsStealthModeActive() ? unit : null;
	}

	public void SetTarget(IDestructible target)
	{
		myTarget = target;
	}

	public IDestructible GetTarget()
	{
		return myTarget;
	}

	public virtual void FindAreaAttackTargets(float range)
	{
		areaAttackTargets.Clear();
		foreach (Collider hit in Physics.OverlapSphere(transform.position, range))
		{
			Unit unit = VisibleOpponent(hit);
			if (unit != null)
			{
				areaAttackTargets.Add(unit);
			}
		}
	}

	public virtual void SetTargetsForAreaAttack(IDestructible[] targets)
	{
		areaAttackTargets.Clear();
		areaAttackTargets.AddRange(targets);
	}

	public int GetAreaAttackTargetCount()
	{
		return areaAttackTargets.Count;
	}

	public float CalcDamage()
	{
		bool isCritical;
		return CalcDamage(out isCritical);
	}

	/// <summary>
	/// The current attack with a random spread of ±20%, doubled on a critical (10% chance).
	/// </summary>
	protected float CalcDamage(out bool isCritical)
	{
		isCritical = Random.Range(0f, 1f) < CRITICAL_CHANCE;
		float damage = GetAttack() * Random.Range(0.8f, 1.2f);
		if (isCritical)
		{
			damage *= CRITICAL_MULTIPLIER;
		}
		lastAttackCritical = isCritical;
		return damage;
	}

	/// <summary>
	/// Called by the Attacking state on the clip's hit frame: hits myTarget; a kill raises OnKill.
	/// </summary>
	public virtual void AttackTarget()
	{
		if (myTarget == null || myTarget.isDestroyed())
		{
			return;
		}
		bool isCritical;
		float damage = CalcDamage(out isCritical);
		// Daedalus makes props and buildings easier to destroy for the mob.
		if (!(this is Enemy) && (myTarget is Prop || myTarget is Building))
		{
			GameManager gameManager = Singleton<GameManager>.Instance;
			if (gameManager != null && gameManager.GetMob() != null && gameManager.GetMob().daedalusAttackBonus)
			{
				damage *= 2f;
			}
		}
		float damageTaken;
		AttackResult result = myTarget.TakeDamage(this, damage, out damageTaken, false);
		if (result == AttackResult.Miss)
		{
			PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadGolpeaFail, myTarget.GetGameObject());
			return;
		}
		PlayHitEffect(myTarget.GetGameObject(), damage, isCritical);
		PlayHitSoundEffect();
		if (result == AttackResult.Kill || result == AttackResult.CriticalKill)
		{
			NotifyKill(myTarget as Unit);
		}
	}

	protected virtual void PlayHitEffect(GameObject target, float hitDamage, bool isCritical)
	{
		PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadGolpea, target);
	}

	private void NotifyKill(Unit killed)
	{
		if (killed != null && OnKill != null)
		{
			OnKill(this, killed);
		}
	}

	public virtual void SpecialAttack(int index)
	{
	}

	/// <summary>
	/// Raised by the Attacking state when the attack clip ends.
	/// </summary>
	public void myAttackFinished()
	{
		if (OnAttackFinished != null)
		{
			OnAttackFinished();
		}
	}

	public void mySpecialAttackFinished(int index)
	{
		if (OnSpecialAttackFinished != null)
		{
			OnSpecialAttackFinished(index);
		}
	}

	/// <summary>
	/// A mob unit in attack mode attacks an enemy it bumps into while idle or running; under the
	/// leader's auto-attack order props and buildings too.
	/// </summary>
	private void TryAutoAttack(GameObject other)
	{
		if (other.tag == "Enemy" || (autoAttackOrdered && (other.tag == "Prop" || other.tag == "Building")))
		{
			StartAttack(other.GetComponent(typeof(IDestructible)) as IDestructible);
		}
	}

	private bool StartAttack(IDestructible target)
	{
		if (!attackMode || !unitActive || isBureaucratized || this is Enemy || isDestroyed()
			|| (currentState != unitStates.idle && currentState != unitStates.running)
			|| target == null || target.isDestroyed() || target.IsIndestructible())
		{
			return false;
		}
		SetTarget(target);
		return PushState(unitStates.attacking);
	}

	/// <summary>
	/// The leader's attack order: the mob unit attacks the nearest enemy, prop or building within
	/// ORDER_RADIUS (or its threat radius, if larger).
	/// </summary>
	public bool OrderAttack()
	{
		IDestructible nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (Collider hit in Physics.OverlapSphere(transform.position, Mathf.Max(GetThreatRadius(), ORDER_RADIUS)))
		{
			string hitTag = hit.gameObject.tag;
			IDestructible candidate = hitTag == "Enemy" || hitTag == "Prop" || hitTag == "Building"
				? hit.gameObject.GetComponent(typeof(IDestructible)) as IDestructible : null;
			float distance = Vector3.Distance(transform.position, hit.transform.position);
			if (candidate != null && !candidate.isDestroyed() && !candidate.IsIndestructible() && distance < nearestDistance)
			{
				nearest = candidate;
				nearestDistance = distance;
			}
		}
		return StartAttack(nearest);
	}

	/// <summary>
	/// The leader's auto-attack order: while on, the unit also attacks props and buildings it
	/// bumps into.
	/// </summary>
	public void SetAutoAttack(bool on)
	{
		autoAttackOrdered = on;
	}

	private void OnCollisionEnter(Collision collision)
	{
		GameObject other = collision.collider != null ? collision.collider.gameObject : collision.gameObject;
		if (other.tag == "Ground" || other.layer == LayerMask.NameToLayer("Ground"))
		{
			if (OnGroundHit != null)
			{
				OnGroundHit(myActor);
			}
			return;
		}
		TryAutoAttack(other);
	}

	#endregion

	#region state machine

	public IGameState GetCurrentState()
	{
		return currentState;
	}

	/// <summary>
	/// Replaces the whole stack with newState. Refused (false) while dying, or while paralyzed or
	/// stunned unless newState is dying.
	/// </summary>
	public bool SetState(IGameState newState)
	{
		if (!CanEnter(newState))
		{
			return false;
		}
		ForceState(newState, false);
		return true;
	}

	/// <summary>
	/// The current state gets OnExit and stays below; it gets OnEnter again when newState pops.
	/// </summary>
	public bool PushState(IGameState newState)
	{
		if (!CanEnter(newState))
		{
			return false;
		}
		ForceState(newState, true);
		return true;
	}

	/// <summary>
	/// Returns to the state below, which is entered again. With nothing below, the unit goes idle.
	/// Dying is never popped.
	/// </summary>
	public void PopState()
	{
		if (currentState == null || currentState == unitStates.dying)
		{
			return;
		}
		if (stateStack.Count <= 1)
		{
			if (currentState != unitStates.idle)
			{
				ForceState(unitStates.idle, false);
			}
			return;
		}
		currentState.OnExit();
		stateStack.Pop();
		currentState = stateStack.Peek();
		EnterCurrentState();
	}

	private bool CanEnter(IGameState newState)
	{
		if (newState == null || (currentState != null && currentState == unitStates.dying))
		{
			return false;
		}
		return !stateLocked || newState == unitStates.dying;
	}

	// Only the top state gets OnExit: states below it already got theirs when they were covered.
	private void ForceState(IGameState newState, bool push)
	{
		if (newState == null)
		{
			return;
		}
		if (currentState != null)
		{
			currentState.OnExit();
		}
		if (!push)
		{
			stateStack.Clear();
		}
		stateStack.Push(newState);
		currentState = newState;
		EnterCurrentState();
	}

	private void EnterCurrentState()
	{
		if (currentState == unitStates.running)
		{
			PlayMoveSound();
		}
		currentState.OnEnter();
	}

	#endregion

	#region facing and animation

	public void SetHorizontalFacing(HorizontalFacingDirection facing)
	{
		horizontalFacing = facing;
	}

	public void SetVerticalFacing(VerticalFacingDirection facing)
	{
		verticalFacing = facing;
	}

	protected void FlipHorizontalFacing()
	{
		horizontalFacing = horizontalFacing == HorizontalFacingDirection.Left ? HorizontalFacingDirection.Right : HorizontalFacingDirection.Left;
	}

	public bool HasAnim(UnitAnimationClip clip)
	{
		return animatorCount > 0 && animationManager.GetClipIdByName(clip.clip) != -1;
	}

	public void PlayAnim(UnitAnimationClip clip, int startFrame = 0)
	{
		animationManager.PlayAnim(clip, startFrame);
	}

	/// <summary>
	/// The back clip while facing back (if the unit has it), the front clip otherwise.
	/// </summary>
	public void PlayAnimFacing(UnitAnimationClip frontClip, UnitAnimationClip backClip)
	{
		if (verticalFacing == VerticalFacingDirection.Back && HasAnim(backClip))
		{
			PlayAnim(backClip);
		}
		else
		{
			PlayAnim(frontClip);
		}
	}

	/// <summary>
	/// The colour the sprite returns to after a flash (statues, phantoms keep theirs).
	/// </summary>
	public void SetBaseColor(Color color)
	{
		baseColor = color;
	}

	protected IEnumerator PlayColorAnim(Color color)
	{
		isPlayingColorAnim = true;
		if (myActor != null && myActor.sprite != null)
		{
			myActor.sprite.color = color;
			yield return new WaitForSeconds(COLOR_ANIM_TIME);
			if (myActor.sprite != null)
			{
				myActor.sprite.color = baseColor;
			}
		}
		isPlayingColorAnim = false;
	}

	/// <summary>
	/// Swaps the sprite's material for leaderMaterial (with the sprite's texture), or back.
	/// </summary>
	protected void SetLeaderMaterial(bool isLeader)
	{
		if (myActor == null || myActor.sprite == null || myActor.sprite.renderer == null)
		{
			return;
		}
		Renderer spriteRenderer = myActor.sprite.renderer;
		if (normalMaterial == null)
		{
			normalMaterial = spriteRenderer.material;
		}
		if (isLeader && leaderMaterial != null)
		{
			leaderMaterial.mainTexture = normalMaterial.mainTexture;
			spriteRenderer.material = leaderMaterial;
		}
		else
		{
			spriteRenderer.material = normalMaterial;
		}
	}

	#endregion

	#region hooks

	protected virtual void UpdateHealthBar()
	{
	}

	protected virtual void PlayDeathSound()
	{
	}

	protected virtual void PlayMoveSound()
	{
	}

	protected virtual void PlayHitSoundEffect()
	{
	}

	protected virtual void PlayUnitHealedSound()
	{
	}

	public virtual void PlayCheerSoundEffect()
	{
	}

	/// <summary>
	/// Plays an effect prefab on target; nothing when the prefab or the EffectsManager is missing.
	/// </summary>
	internal static void PlayEffect(GameObject effectPrefab, GameObject target, float time = 0f)
	{
		if (effectPrefab != null && target != null && Singleton<EffectsManager>.Instance != null)
		{
			Singleton<EffectsManager>.Instance.PlayEffect(effectPrefab, target, time, false);
		}
	}

	#endregion
}
