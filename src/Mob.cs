using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's crowd: the leader (chasee actor) with its ChaseePrimary target point, the mobsters
/// that steer towards that point, the mob-wide stat modifiers that heroes push and pull, the
/// leader's orders, recruiting, leader succession, defeat, and saving and loading.
/// Counts: GetMobCount is members plus the living leader; type, hero and regular counts and
/// GetAllActors are members only.
/// </summary>
public class Mob : BoidController
{
	private const float RECRUIT_RADIUS = 0.75f;		// a philosopher recruits the pedestrians within this distance
	private const float RECRUIT_INTERVAL = 0.1f;
	private const float REJOIN_DELAY = 3f;			// a unit that just disbanded is not recruited again before this
	private const float DASH_FACTOR = 4f;			// as TargetController's speedIncrease for the leader
	private const float BASE_UNIT_SPEED = 10f;		// unit speed that gets Constants.MAX_DEFAULT_UNIT_SPEED
	private const float MIN_TARGET_WEIGHT = 0.1f;
	private const float RING_SPACING = 0.5f;
	private const float CHEER_INTERVAL = 0.5f;
	private const float DEFEAT_DELAY = 1f;

	public float separation_Weight = 5f;
	public float targetWeight = 0.5f;
	public float cohesionWeight = 1f;
	public float alignmentWeight = 1f;
	public SteerMode steerMode = SteerMode.normal;
	public int randomModifiedStat = -1;
	public bool isAlexanderPresent;
	public bool daedalusAttackBonus;

	public event ActorEventHandler OnNewTargetSet;
	public event VoidEventHandler OnWaveWarning;
	public event UnitEventHandler OnNewUnitAdded;
	public event UnitEventHandler OnNewUnitSet;
	public event UnitEventHandler OnUnitDied;
	public event UnitEventHandler OnUnitDisbanded;
	public event UnitEventHandler OnEnemyHit;

	private List<Actor> members = new List<Actor>();
	private Dictionary<Actor, float> disbandTimes = new Dictionary<Actor, float>();
	private float attackModifier = 1f;
	private float defenseModifier = 1f;
	private float speedModifier = 1f;
	private float moraleModifier = 1f;
	private float maxHealthModifier = 1f;
	private float threatRadiusModifier = 1f;
	private int mobLimitExtension;
	private float dashTimeModifier = 1f;
	private bool pheidippidesMode;
	private bool isDashing;
	private bool autoAttack;
	private bool defending;
	private bool defeated;
	private int cheerToken;
	private float recruitTimer;
	private float attackTimer;
	private Prop lastPropNotified;

	#region lifecycle

	// A fresh mob: removes any units left from before, resets modifiers, weights and limits, and
	// listens to props and enemies.
	public void Initialize()
	{
		if (chaseeActor != null || members.Count > 0)
		{
			DestroyMob();
		}
		attackModifier = defenseModifier = speedModifier = moraleModifier = maxHealthModifier = threatRadiusModifier = 1f;
		mobLimitExtension = 0;
		dashTimeModifier = 1f;
		pheidippidesMode = isDashing = autoAttack = defending = defeated = false;
		isAlexanderPresent = daedalusAttackBonus = false;
		separation_Weight = 5f;
		targetWeight = 0.5f;
		cohesionWeight = alignmentWeight = 1f;
		steerMode = SteerMode.normal;
		randomModifiedStat = -1;
		disbandTimes.Clear();

		if (Singleton<PropManager>.Instance != null)
		{
			Singleton<PropManager>.Instance.OnPropDestroyed -= NotifyPropDestroyed;
			Singleton<PropManager>.Instance.OnPropDestroyed += NotifyPropDestroyed;
		}
		if (Singleton<EnemyManager>.Instance != null)
		{
			Singleton<EnemyManager>.Instance.OnEnemyAwoken -= WatchEnemy;
			Singleton<EnemyManager>.Instance.OnEnemyAwoken += WatchEnemy;
		}
		foreach (Enemy enemy in FindObjectsOfType<Enemy>())
		{
			WatchEnemy(enemy);
		}
	}

	// Destroys the leader and every member; the mob object itself stays for a new Initialize.
	public void DestroyMob()
	{
		foreach (Actor actor in GetAllActorsAndLeader())
		{
			Release(actor);
			Destroy(actor.gameObject);
		}
		members.Clear();
		chaseeActor = null;
		chasee = null;
		ichasee = null;
		flockSize = 0;
		cheerToken++;
		isDashing = false;
		StopListening();
	}

	void OnDestroy()
	{
		StopListening();
	}

	private void StopListening()
	{
		if (Singleton<PropManager>.Instance != null)
		{
			Singleton<PropManager>.Instance.OnPropDestroyed -= NotifyPropDestroyed;
		}
		if (Singleton<EnemyManager>.Instance != null)
		{
			Singleton<EnemyManager>.Instance.OnEnemyAwoken -= WatchEnemy;
		}
	}

	void Update()
	{
		if (chaseeActor == null)
		{
			return;
		}
		// Scaled time: nobody is recruited or ordered while the game is paused.
		recruitTimer += Time.deltaTime;
		attackTimer += Time.deltaTime;
		if (recruitTimer >= RECRUIT_INTERVAL)
		{
			recruitTimer = 0f;
			Recruit();
		}
		if (attackTimer >= Constants.UNIT_ATTACK_INTERVAL)
		{
			attackTimer = 0f;
			// Snake's conga line attacks on its own.
			if (autoAttack || steerMode == SteerMode.snake)
			{
				OrderAttack();
			}
		}
		// The pull towards the target point: high while it is displaced, nearly none while spreading.
		float weight = Mathf.Max(targetWeight, MIN_TARGET_WEIGHT);
		foreach (Actor actor in Members)
		{
			if (actor.flockingBehaviour != null)
			{
				actor.flockingBehaviour.Weight = weight;
			}
		}
	}

	#endregion

	#region leader

	// Makes the leader from GameManager.prefabs.chaseeConstructor (or, for another class, its
	// pedestrian or hero prefab), replacing any current one, and announces it with OnNewTargetSet.
	public void AddChasee(UnitTypes leaderClass, int leaderPrefabIndex)
	{
		GameObject prefabObject = FindPrefab(leaderClass, leaderPrefabIndex, true);
		if (prefabObject == null)
		{
			Debug.LogError("Mob: no prefab for the leader class " + leaderClass);
			return;
		}
		if (chaseeActor != null)
		{
			Release(chaseeActor);
			Destroy(chaseeActor.gameObject);
		}
		GameObject go = (GameObject)Instantiate(prefabObject, transform.position, prefabObject.transform.rotation);
		Actor leader = go.GetComponent<Actor>();
		leader.transform.parent = transform;
		leader.unit.prefabIndex = leaderPrefabIndex;
		SetLeader(leader);
		leader.unit.Activate(false);
		if (OnNewTargetSet != null)
		{
			OnNewTargetSet(leader);
		}
	}

	private void SetLeader(Actor leader)
	{
		chaseeActor = leader;
		leader.myMob = this;
		leader.gameObject.tag = "Leader";
		// TargetController walks it; kinematic, as the bosses' shoves (ApolloBehaviour, Artemis) expect.
		if (leader.rigidbody != null)
		{
			leader.rigidbody.isKinematic = true;
		}
		if (leader.flockingBehaviour != null)
		{
			leader.flockingBehaviour.isActive = false;
		}
		SteerForSnake snake = leader.GetComponent<SteerForSnake>();
		if (snake != null)
		{
			snake.isActive = false;
		}
		if (leader.aiBehaviour != null)
		{
			leader.aiBehaviour.SetActive(false);
		}
		// TargetController needs a ChaseePrimary child (the target point) and a cooldown-bar anchor.
		ChaseePrimary target = leader.GetComponentInChildren<ChaseePrimary>();
		if (target == null)
		{
			target = AddChild(leader, "ChaseePrimary", Vector3.zero).AddComponent<ChaseePrimary>();
		}
		if (leader.GetComponentInChildren<CooldownBarHolder>() == null)
		{
			AddChild(leader, "CooldownBarHolder", Vector3.up * 0.5f).AddComponent<CooldownBarHolder>();
		}
		ichasee = target;
		chasee = target.gameObject;
		leader.unit.OnDeath -= LeaderDied;
		leader.unit.OnDeath += LeaderDied;
		Prefabs prefabs = GamePrefabs;
		SetMinimapMarker(leader, prefabs != null && prefabs.minimap != null ? prefabs.minimap.unitLeader : null);
		PlayerUnit playerUnit = leader.unit as PlayerUnit;
		if (playerUnit != null && prefabs != null)
		{
			playerUnit.AddPlayerMarker(prefabs.playerMarker);
		}
		ApplySteering(false);
	}

	private static GameObject AddChild(Actor parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	// The closest living philosopher of the mob takes over; with none left the game is lost.
	private void LeaderDied(Actor deadLeader)
	{
		deadLeader.unit.OnDeath -= LeaderDied;
		RaiseUnit(OnUnitDied, deadLeader.unit);
		Actor next = ClosestPotentialLeader(deadLeader.transform.position);
		if (next == null)
		{
			StartCoroutine(DefeatRoutine());
			return;
		}
		Leave(next);
		SetLeader(next);
		Unit.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadCambioLider, next.gameObject);
		if (OnNewTargetSet != null)
		{
			OnNewTargetSet(next);
		}
		UpdateSteerMode();
		NotifyMobCountChanged();
	}

	// No leader left: after the death is seen, the failure outcome and the Defeat state.
	private IEnumerator DefeatRoutine()
	{
		defeated = true;
		yield return new WaitForSeconds(DEFEAT_DELAY);
		GameManager game = Singleton<GameManager>.Instance;
		if (!defeated || game == null || game.stateManager == null)
		{
			yield break;
		}
		if (game.stateManager.GetCurrentState() != game.gameStates.defeat)
		{
			game.stateManager.PushState(game.gameStates.defeat);
		}
	}

	// At the level's spawn point, or else the centre of the current level; the target point goes
	// back onto the leader.
	public void RelocateLeader()
	{
		if (chaseeActor == null)
		{
			return;
		}
		GameObject spawnPoint = GameObject.FindGameObjectWithTag("SpawnPoint");
		if (spawnPoint != null)
		{
			chaseeActor.transform.position = spawnPoint.transform.position;
		}
		else if (Singleton<LevelGenerator>.Instance != null && Singleton<GameManager>.Instance != null)
		{
			chaseeActor.transform.position = Singleton<LevelGenerator>.Instance.GetLevelCenter(Singleton<GameManager>.Instance.GetCurrentLevelIndex());
		}
		Halt(chaseeActor);
		if (chasee != null)
		{
			chasee.transform.localPosition = Vector3.zero;
		}
	}

	public override Actor GetChaseeActor()
	{
		return chaseeActor;
	}

	public override GameObject GetChaseeGameObject()
	{
		return chasee;
	}

	// Where the mob is heading: the target point, or the leader, or this object.
	public Vector3 GetChaseePos()
	{
		if (chasee != null)
		{
			return ichasee.GetPosition();
		}
		return chaseeActor != null ? chaseeActor.transform.position : transform.position;
	}

	public Vector3 GetLeaderPos()
	{
		return chaseeActor != null ? chaseeActor.transform.position : GetChaseePos();
	}

	public Actor GetTopActor()
	{
		return Members.Count > 0 ? members[0] : null;
	}

	public override Actor GetTopBoid()
	{
		return GetTopActor();
	}

	// The living leader first, then the philosophers of the mob.
	public Actor[] GetPotentialLeaders()
	{
		List<Actor> leaders = new List<Actor>();
		if (chaseeActor != null && !chaseeActor.unit.isDestroyed())
		{
			leaders.Add(chaseeActor);
		}
		foreach (Actor actor in Members)
		{
			if (actor.unit is Philosopher || actor.unit is HeroPhilosopher)
			{
				leaders.Add(actor);
			}
		}
		return leaders.ToArray();
	}

	// Morale is measured from the closest philosopher (the leader included).
	public Vector3 GetClosestMoralCenter(Vector3 position)
	{
		Actor center = ClosestPotentialLeader(position);
		return center != null ? center.transform.position : GetChaseePos();
	}

	private Actor ClosestPotentialLeader(Vector3 position)
	{
		Actor closest = null;
		float best = float.MaxValue;
		foreach (Actor actor in GetPotentialLeaders())
		{
			float distance = Vector3.Distance(actor.transform.position, position);
			if (!actor.unit.isDestroyed() && distance < best)
			{
				closest = actor;
				best = distance;
			}
		}
		return closest;
	}

	public GameObject GetMobHolder()
	{
		return gameObject;
	}

	public override void UpdateChasee(Actor newChaseeActor, GameObject newChaseeGameObject)
	{
		if (members.Contains(newChaseeActor))
		{
			Leave(newChaseeActor);
		}
		if (chaseeActor != null)
		{
			Release(chaseeActor);
		}
		SetLeader(newChaseeActor);
		if (OnNewTargetSet != null)
		{
			OnNewTargetSet(newChaseeActor);
		}
	}

	#endregion

	#region membership

	// A pedestrian joins (a recruit, or a griffon's prey coming back). Full mobs take nobody
	// unless ignoreMobLimit.
	public void AddPedestrianToMob(Actor pedestrian, bool playEffect, bool ignoreMobLimit)
	{
		if (pedestrian == null || pedestrian.unit == null || pedestrian.unit is Enemy || pedestrian.unit.isDestroyed()
			|| pedestrian == chaseeActor || members.Contains(pedestrian))
		{
			return;
		}
		if (!ignoreMobLimit && GetMobCount() >= GetMobLimit())
		{
			return;
		}
		Join(pedestrian, playEffect, true, null, null, false);
	}

	// Every recruiter (leader and philosophers) takes the "Pedestrian" units it touches.
	private void Recruit()
	{
		foreach (Actor recruiter in GetPotentialLeaders())
		{
			foreach (Collider col in Physics.OverlapSphere(recruiter.transform.position, RECRUIT_RADIUS))
			{
				Actor actor = col != null && col.gameObject.tag == "Pedestrian" ? col.GetComponent<Actor>() : null;
				float disbandTime;
				if (actor != null && !(disbandTimes.TryGetValue(actor, out disbandTime) && Time.time - disbandTime < REJOIN_DELAY))
				{
					AddPedestrianToMob(actor, true, false);
				}
			}
		}
	}

	// A copy of original (from its prefab) joins with original's identity, modifiers and health.
	// It raises no OnNewUnitAdded, so duplicating heroes do not copy copies.
	public void AddUnitDuplicate(Actor original)
	{
		if (original == null || GetMobCount() >= GetMobLimit())
		{
			return;
		}
		GameObject prefab = FindPrefab(original.unit.unitClass, original.unit.prefabIndex, false);
		SpawnMember(prefab != null ? prefab : original.gameObject, Util.GetClosestFreeSpace(original.transform.position), false, false, null, original);
	}

	// A decoy from a pedestrian prefab that leaves the mob after a while (Phantom).
	public void AddPhantomUnit(Actor phantom, Vector3 position)
	{
		if (phantom == null || GetMobCount() >= GetMobLimit())
		{
			return;
		}
		Actor actor = SpawnMember(phantom.gameObject, position, true, false, null, null);
		if (actor.GetComponent<Phantom>() == null)
		{
			actor.gameObject.AddComponent<Phantom>();
		}
	}

	// A unit of the class bought at the market joins next to the leader, over the mob limit.
	public void SpawnAndAddUnit(UnitTypes unitType, bool playEffect)
	{
		GameObject prefab = FindPrefab(unitType, 0, false);
		if (prefab == null)
		{
			Debug.LogError("Mob: no prefab for " + unitType);
			return;
		}
		SpawnMember(prefab, Util.GetClosestFreeSpace(GetLeaderPos()), playEffect, true, null, null);
	}

	public override void AddBoid(Actor boidTemplate = null)
	{
		Actor template = boidTemplate != null ? boidTemplate : prefab;
		if (template != null)
		{
			SpawnMember(template.gameObject, Util.GetClosestFreeSpace(GetLeaderPos()), false, true, null, null);
		}
	}

	public override void SetNewBoid(Actor newBoid)
	{
		AddPedestrianToMob(newBoid, true, true);
	}

	public override void RemoveBoid(Actor boidToRemove)
	{
		RemoveUnit(boidToRemove);
	}

	// The unit leaves the mob silently (a phantom's time is up); its object is the caller's.
	public void RemoveUnit(Actor actor)
	{
		if (!members.Contains(actor))
		{
			return;
		}
		Leave(actor);
		if (actor.flockingBehaviour != null)
		{
			actor.flockingBehaviour.isActive = false;
		}
		UpdateSteerMode();
		NotifyMobCountChanged();
	}

	// Spends count non-hero mobsters of the type (market payment): they leave and are destroyed.
	public override void RemoveSomeMobsters(int count, UnitTypes unitType)
	{
		foreach (Actor actor in PickMobsters(count, unitType))
		{
			Leave(actor);
			Destroy(actor.gameObject);
		}
		UpdateSteerMode();
		NotifyMobCountChanged();
	}

	public override void KillSomeMobsters(int count)
	{
		KillSomeMobsters(count, UnitTypes.NoType);
	}

	// Random non-hero mobsters die (NoType: of any class).
	public override void KillSomeMobsters(int count, UnitTypes unitType)
	{
		foreach (Actor actor in PickMobsters(count, unitType))
		{
			actor.unit.AutoDeath();
		}
	}

	public void HarmSomeMobsters(int count, float damage, UnitTypes unitType)
	{
		foreach (Actor actor in PickMobsters(count, unitType))
		{
			actor.unit.TakeDamage(null, damage);
		}
	}

	private List<Actor> PickMobsters(int count, UnitTypes unitType)
	{
		List<Actor> pool = new List<Actor>();
		foreach (Actor actor in Members)
		{
			if (!(actor.unit is Hero) && !actor.unit.isDestroyed() && (unitType == UnitTypes.NoType || actor.unit.unitClass == unitType))
			{
				pool.Add(actor);
			}
		}
		List<Actor> picked = new List<Actor>();
		while (picked.Count < count && pool.Count > 0)
		{
			int i = Random.Range(0, pool.Count);
			picked.Add(pool[i]);
			pool.RemoveAt(i);
		}
		return picked;
	}

	private Actor SpawnMember(GameObject prefab, Vector3 position, bool playEffect, bool isNew, UnitSaveInfo info, Actor original)
	{
		GameObject go = (GameObject)Instantiate(prefab, position, prefab.transform.rotation);
		Actor actor = go.GetComponent<Actor>();
		Join(actor, playEffect, isNew, info, original, true);
		return actor;
	}

	// Membership takes effect at once; a unit just made is activated one frame later, after its
	// Start has set its stats, and then gets its saved identity back.
	private void Join(Actor actor, bool playEffect, bool isNew, UnitSaveInfo info, Actor original, bool deferActivation)
	{
		members.Add(actor);
		flockSize = members.Count;
		actor.myMob = this;
		actor.gameObject.tag = "Mobster";
		actor.gameObject.layer = LayerMask.NameToLayer("Mob");
		actor.transform.parent = transform;
		Prefabs prefabs = GamePrefabs;
		if (prefabs != null && prefabs.minimap != null)
		{
			SetMinimapMarker(actor, actor.unit is Hero ? prefabs.minimap.unitHero : prefabs.minimap.unitMob);
		}
		if (actor.aiBehaviour != null)
		{
			actor.aiBehaviour.SetActive(false);
		}
		if (actor.flockingBehaviour != null)
		{
			actor.flockingBehaviour.SetMob(this);
			if (chasee != null)
			{
				actor.flockingBehaviour.SetTarget(chasee);
			}
			actor.flockingBehaviour.isActive = steerMode == SteerMode.normal && !defending;
		}
		Release(actor);
		actor.unit.OnDeath += MemberDied;
		actor.unit.OnDisband += MemberDisbanded;
		if (steerMode == SteerMode.snake)
		{
			ApplySteering(true);
		}
		if (deferActivation)
		{
			StartCoroutine(ActivateNextFrame(actor, playEffect, isNew, info, original));
		}
		else
		{
			ActivateMember(actor, playEffect, isNew, info, original);
		}
	}

	private IEnumerator ActivateNextFrame(Actor actor, bool playEffect, bool isNew, UnitSaveInfo info, Actor original)
	{
		yield return null;
		ActivateMember(actor, playEffect, isNew, info, original);
	}

	private void ActivateMember(Actor actor, bool playEffect, bool isNew, UnitSaveInfo info, Actor original)
	{
		if (actor == null || !members.Contains(actor) || actor.unit.isDestroyed())
		{
			return;
		}
		actor.unit.Activate(playEffect);
		if (original != null)
		{
			original.CustomClone(actor);
		}
		else if (info != null)
		{
			actor.unit.LoadSaveInfo(info);
		}
		RefreshUnit(actor);
		StatsManager stats = Singleton<StatsManager>.Instance;
		if (isNew && stats != null)
		{
			if (actor.unit is Hero)
			{
				stats.HeroesAddedToMob();
			}
			else
			{
				stats.MobsterAdded();
			}
		}
		if (isNew)
		{
			RaiseUnit(OnNewUnitAdded, actor.unit);
		}
		RaiseUnit(OnNewUnitSet, actor.unit);
		UpdateSteerMode();
		NotifyMobCountChanged();
	}

	private void MemberDied(Actor actor)
	{
		Leave(actor);
		RaiseUnit(OnUnitDied, actor.unit);
		UpdateSteerMode();
		NotifyMobCountChanged();
	}

	// A disbanded unit walks on as a pedestrian; one carried off (no effect) is left to its captor.
	private void MemberDisbanded(Actor actor, bool playEffect)
	{
		Leave(actor);
		disbandTimes[actor] = Time.time;
		if (actor.flockingBehaviour != null)
		{
			actor.flockingBehaviour.isActive = false;
		}
		SteerForSnake snake = actor.GetComponent<SteerForSnake>();
		if (snake != null)
		{
			snake.isActive = false;
		}
		if (playEffect)
		{
			if (actor.aiBehaviour != null)
			{
				actor.aiBehaviour.SetActive(true);
			}
			GameObject holder = GameObject.Find(Constants.LABEL_PEDESTRIAN_HOLDER);
			actor.transform.parent = holder != null ? holder.transform : null;
		}
		RaiseUnit(OnUnitDisbanded, actor.unit);
		UpdateSteerMode();
		NotifyMobCountChanged();
	}

	private void Leave(Actor actor)
	{
		Release(actor);
		members.Remove(actor);
		flockSize = members.Count;
	}

	private void Release(Actor actor)
	{
		if ((object)actor == null || (object)actor.unit == null)
		{
			return;
		}
		actor.unit.OnDeath -= MemberDied;
		actor.unit.OnDeath -= LeaderDied;
		actor.unit.OnDisband -= MemberDisbanded;
	}

	#endregion

	#region queries

	private List<Actor> Members
	{
		get
		{
			for (int i = members.Count - 1; i >= 0; i--)
			{
				if (members[i] == null)
				{
					members.RemoveAt(i);
				}
			}
			return members;
		}
	}

	public override Actor[] GetAllActors()
	{
		return Members.ToArray();
	}

	public override Actor[] GetAllActorsAndLeader()
	{
		List<Actor> all = new List<Actor>();
		if (chaseeActor != null)
		{
			all.Add(chaseeActor);
		}
		all.AddRange(Members);
		return all.ToArray();
	}

	// The members that are not heroes.
	public override Actor[] GetAllRegularActors()
	{
		List<Actor> regulars = new List<Actor>();
		foreach (Actor actor in Members)
		{
			if (!(actor.unit is Hero))
			{
				regulars.Add(actor);
			}
		}
		return regulars.ToArray();
	}

	public Actor[] GetActorsOfType(UnitTypes unitType)
	{
		List<Actor> actors = new List<Actor>();
		foreach (Actor actor in Members)
		{
			if (actor.unit.unitClass == unitType)
			{
				actors.Add(actor);
			}
		}
		return actors.ToArray();
	}

	public int GetUnitTypeCount(UnitTypes unitType)
	{
		return GetActorsOfType(unitType).Length;
	}

	public int GetHeroCount()
	{
		return Members.Count - GetAllRegularActors().Length;
	}

	public int GetMobCount()
	{
		return Members.Count + (chaseeActor != null && !chaseeActor.unit.isDestroyed() ? 1 : 0);
	}

	public int GetMobLimit()
	{
		return Constants.MOB_LIMIT + mobLimitExtension;
	}

	public void AdjustMobLimitExtension(int delta)
	{
		mobLimitExtension += delta;
	}

	public float GetAttackSum()
	{
		float sum = 0f;
		foreach (Actor actor in GetAllActorsAndLeader())
		{
			sum += actor.unit.GetAttack();
		}
		return sum;
	}

	public float GetDefenseSum()
	{
		float sum = 0f;
		foreach (Actor actor in GetAllActorsAndLeader())
		{
			sum += actor.unit.GetDefense();
		}
		return sum;
	}

	public float GetHPSum()
	{
		float sum = 0f;
		foreach (Actor actor in GetAllActorsAndLeader())
		{
			sum += (float)actor.unit.GetMaxHealth();
		}
		return sum;
	}

	public float GetSpeedSum()
	{
		float sum = 0f;
		foreach (Actor actor in GetAllActorsAndLeader())
		{
			sum += actor.unit.GetSpeed();
		}
		return sum;
	}

	public void NotifyMobCountChanged()
	{
		flockSize = Members.Count;
		MyMobCountChanged(myPlayerIndex, GetMobCount());
	}

	#endregion

	#region modifiers

	// Heroes add a delta and take it back with the negated delta; 1 means unmodified.
	public void SetAttackModifier(float delta)
	{
		Modify(ref attackModifier, delta);
	}

	public void SetDefenseModifier(float delta)
	{
		Modify(ref defenseModifier, delta);
	}

	public void SetSpeedModifier(float delta)
	{
		Modify(ref speedModifier, delta);
	}

	public void SetMoraleModifier(float delta)
	{
		Modify(ref moraleModifier, delta);
	}

	public void SetMaxHealthModifier(float delta)
	{
		Modify(ref maxHealthModifier, delta);
	}

	public void SetThreatRadiusModifier(float delta)
	{
		Modify(ref threatRadiusModifier, delta);
	}

	private void Modify(ref float modifier, float delta)
	{
		modifier += delta;
		UpdateUnitStats();
	}

	public float GetAttackModifier()
	{
		return attackModifier;
	}

	public float GetDefenseModifier()
	{
		return defenseModifier;
	}

	public float GetSpeedModifier()
	{
		return speedModifier;
	}

	public float GetMoraleModifier()
	{
		return moraleModifier;
	}

	public float GetMaxHealthModifier()
	{
		return maxHealthModifier;
	}

	public float GetThreatRadiusModifier()
	{
		return threatRadiusModifier;
	}

	// Brings every unit in line with its current stats and tells the listeners (GUI sums).
	public void UpdateUnitStats()
	{
		foreach (Actor actor in GetAllActorsAndLeader())
		{
			RefreshUnit(actor);
		}
		NotifyMobCountChanged();
	}

	// A member's vehicle runs at its unit's speed (×4 while dashing); drag and health follow the
	// stats.
	private void RefreshUnit(Actor actor)
	{
		Vehicle vehicle = actor.GetComponent<Vehicle>();
		float factor = isDashing ? DASH_FACTOR : 1f;
		if (vehicle != null && actor != chaseeActor)
		{
			vehicle.MaxSpeed = Constants.MAX_DEFAULT_UNIT_SPEED * actor.unit.GetSpeed() / BASE_UNIT_SPEED * factor;
			vehicle.MaxForce = Constants.MAX_DEFAULT_UNIT_FORCE * factor;
		}
		actor.unit.SetDragFromSpeed();
		if (actor.unit.currentHealth > actor.unit.GetMaxHealth())
		{
			actor.unit.SetCurrentHealth(actor.unit.GetMaxHealth());
		}
	}

	#endregion

	#region movement and orders

	// Snake mode while a HeroSnake is in the mob.
	private void UpdateSteerMode()
	{
		SteerMode mode = GetUnitTypeCount(UnitTypes.HeroSnake) > 0 ? SteerMode.snake : SteerMode.normal;
		if (mode != steerMode)
		{
			steerMode = mode;
			ApplySteering(true);
		}
		else if (steerMode == SteerMode.snake)
		{
			ApplySteering(false);
		}
	}

	// Points every member's flocking at the target point and, in snake mode, each member's
	// SteerForSnake at the one before it (the first at the leader). setActive also switches which
	// of the two steers (neither while defending).
	private void ApplySteering(bool setActive)
	{
		Transform previous = chaseeActor != null ? chaseeActor.transform : null;
		foreach (Actor actor in Members)
		{
			Steering flocking = actor.flockingBehaviour;
			if (flocking != null && chasee != null)
			{
				flocking.SetTarget(chasee);
			}
			SteerForSnake snake = actor.GetComponent<SteerForSnake>();
			if (snake == null && steerMode == SteerMode.snake && actor.GetComponent<Vehicle>() != null)
			{
				snake = actor.gameObject.AddComponent<SteerForSnake>();
				snake.SetSteeringSettings(SteeringSettings.Snake);
			}
			if (snake != null)
			{
				snake.SetMob(this);
				snake.Target = previous;
				if (setActive)
				{
					snake.isActive = steerMode == SteerMode.snake && !defending;
				}
			}
			if (flocking != null && setActive)
			{
				flocking.isActive = (steerMode == SteerMode.normal || snake == null) && !defending;
			}
			previous = actor.transform;
		}
	}

	// Members sorted by mobOrder and placed around the leader (in a line behind it in snake mode).
	public void ReorderMob()
	{
		List<Actor> sorted = new List<Actor>();
		foreach (Actor actor in Members)
		{
			int i = sorted.Count;
			while (i > 0 && sorted[i - 1].unit.mobOrder > actor.unit.mobOrder)
			{
				i--;
			}
			sorted.Insert(i, actor);
		}
		members = sorted;
		Vector3 center = GetLeaderPos();
		int ring = 1;
		int slot = 0;
		for (int i = 0; i < members.Count; i++)
		{
			float angle = 2f * Mathf.PI * slot / (6 * ring);
			members[i].transform.position = steerMode == SteerMode.snake
				? center + new Vector3(0f, 0f, -(i + 1) * RING_SPACING)
				: center + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * ring * RING_SPACING;
			Halt(members[i]);
			if (++slot == 6 * ring)
			{
				ring++;
				slot = 0;
			}
		}
		ApplySteering(false);
	}

	public void StopAllMob()
	{
		foreach (Actor actor in GetAllActorsAndLeader())
		{
			Halt(actor);
			if (actor != chaseeActor && actor.unit.GetCurrentState() == actor.unit.unitStates.running)
			{
				actor.unit.SetState(actor.unit.unitStates.idle);
			}
		}
	}

	private static void Halt(Actor actor)
	{
		Rigidbody body = actor.rigidbody;
		if (body != null && !body.isKinematic)
		{
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
		Vehicle vehicle = actor.GetComponent<Vehicle>();
		if (vehicle != null)
		{
			vehicle.Velocity = Vector3.zero;
		}
	}

	// The leader's TargetController dashes; the members run four times as fast for as long.
	public override void Dash()
	{
		TargetController controller = chaseeActor != null ? chaseeActor.GetComponent<TargetController>() : null;
		if (controller != null)
		{
			controller.Dash();
		}
		if (!isDashing)
		{
			StartCoroutine(DashRoutine());
		}
	}

	private IEnumerator DashRoutine()
	{
		isDashing = true;
		foreach (Actor actor in Members)
		{
			RefreshUnit(actor);
		}
		yield return new WaitForSeconds(GetActualDashTime());
		isDashing = false;
		foreach (Actor actor in Members)
		{
			RefreshUnit(actor);
		}
	}

	public float GetActualDashTime()
	{
		return Constants.DASH_TIME * dashTimeModifier;
	}

	public void SetDashTimeModifier(float factor)
	{
		dashTimeModifier = factor;
	}

	public void SetPheidippidesMode(bool on)
	{
		pheidippidesMode = on;
	}

	public bool GetPheidippidesMode()
	{
		return pheidippidesMode;
	}

	// The leader's orders to every other member: "startDefend"/"stopDefend" (defend and hold
	// still), "startAutoAttack"/"stopAutoAttack" (keep attacking the closest foe in the threat
	// radius), "attack" (once); any other message is sent to the members' components.
	public void PropagateMessage(Actor sender, string message)
	{
		if (message == "startDefend" || message == "stopDefend")
		{
			defending = message == "startDefend";
			ApplySteering(true);
		}
		if (message == "startAutoAttack" || message == "stopAutoAttack")
		{
			autoAttack = message == "startAutoAttack";
		}
		foreach (Actor actor in Members.ToArray())
		{
			if (actor == sender || actor.unit.isDestroyed())
			{
				continue;
			}
			switch (message)
			{
				case "startDefend":
					actor.unit.StartDefend();
					Halt(actor);
					break;
				case "stopDefend":
					actor.unit.StopDefend();
					break;
				case "startAutoAttack":
				case "stopAutoAttack":
					actor.unit.SetAutoAttack(autoAttack);
					break;
				case "attack":
					break;
				default:
					actor.gameObject.SendMessage(message, sender, SendMessageOptions.DontRequireReceiver);
					break;
			}
		}
		if (message == "startAutoAttack" || message == "attack")
		{
			OrderAttack();
		}
	}

	// Idle or running fighters attack the closest enemy, prop or building in reach (Unit.OrderAttack).
	private void OrderAttack()
	{
		foreach (Actor actor in Members.ToArray())
		{
			if (!(actor.unit is Bureaucrat) && actor.unit.unitStates.attacking != null)
			{
				actor.unit.OrderAttack();
			}
		}
	}

	// Everybody cheers and hops for amount seconds; a negative amount cheers until the mob is
	// reset or a wave starts.
	public void PropagateCheering(float amount)
	{
		StartCoroutine(CheerRoutine(++cheerToken, amount));
	}

	private IEnumerator CheerRoutine(int token, float duration)
	{
		float elapsed = 0f;
		do
		{
			foreach (Actor actor in GetAllActorsAndLeader())
			{
				if (elapsed == 0f)
				{
					actor.unit.PlayCheerSoundEffect();
				}
				Rigidbody body = actor.rigidbody;
				if (body != null && !body.isKinematic && !actor.unit.isDestroyed())
				{
					body.AddForce(0f, Constants.ANEX_JUMP_FORCE_Y, 0f);
				}
			}
			yield return new WaitForSeconds(CHEER_INTERVAL);
			elapsed += CHEER_INTERVAL;
		}
		while (token == cheerToken && (duration < 0f || elapsed < duration));
	}

	public void WaveWarning()
	{
		if (OnWaveWarning != null)
		{
			foreach (VoidEventHandler handler in OnWaveWarning.GetInvocationList())
			{
				if (!IsDeadTarget(handler))
				{
					handler();
				}
			}
		}
	}

	// The wave is on: any cheering stops.
	public void WaveStarted()
	{
		cheerToken++;
	}

	#endregion

	#region enemies and props

	// Each destroyed prop counts once, whether it comes from PropManager or from a bomb.
	public void NotifyPropDestroyed(Prop prop)
	{
		if (!IsActiveMob || prop == null || prop == lastPropNotified)
		{
			return;
		}
		lastPropNotified = prop;
		MyPropDestroyed(prop);
	}

	private void WatchEnemy(Unit enemy)
	{
		if (!(enemy is Enemy))
		{
			return;
		}
		enemy.OnBeingHit -= EnemyHit;
		enemy.OnBeingHit += EnemyHit;
		enemy.OnDeath -= EnemyDied;
		enemy.OnDeath += EnemyDied;
	}

	private void EnemyHit(Unit enemy)
	{
		if (IsActiveMob)
		{
			RaiseUnit(OnEnemyHit, enemy);
		}
	}

	private void EnemyDied(Actor enemy)
	{
		if (IsActiveMob && (object)enemy != null && enemy.unit != null)
		{
			MyEnemyDefeated(enemy.unit);
		}
	}

	#endregion

	#region saving

	// The leader's class and prefab index and position, Medea's roll, and every member but the
	// phantoms.
	public MobSaveInfo GetSaveMobInformation()
	{
		MobSaveInfo info = new MobSaveInfo();
		GameManager game = Singleton<GameManager>.Instance;
		bool hasLeader = (object)chaseeActor != null && (object)chaseeActor.unit != null;
		info.myPosition = GetLeaderPos();
		info.leaderClassIndex = hasLeader ? chaseeActor.unit.unitClass : (game != null ? game.mobClassIndex : UnitTypes.Philosopher);
		info.leaderPrefabIndex = hasLeader ? chaseeActor.unit.prefabIndex : (game != null ? game.mobLeaderIndex : 0);
		info.randomModifiedStat = randomModifiedStat;
		info.unitList = new List<UnitSaveInfo>();
		foreach (Actor actor in Members)
		{
			if (actor.GetComponent<Phantom>() == null)
			{
				info.unitList.Add(actor.unit.GetSaveInfo());
			}
		}
		return info;
	}

	// Rebuilds the members from their prefabs (the caller adds the leader with AddChasee).
	public void LoadMob(MobSaveInfo info)
	{
		if (info == null)
		{
			return;
		}
		randomModifiedStat = info.randomModifiedStat;
		if (info.unitList == null)
		{
			return;
		}
		foreach (UnitSaveInfo unitInfo in info.unitList)
		{
			GameObject prefab = FindPrefab(unitInfo.unitClass, unitInfo.prefabIndex, false);
			if (prefab == null)
			{
				Debug.LogWarning("Mob: no prefab for the saved " + unitInfo.unitClass);
				continue;
			}
			Vector3 offset = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			SpawnMember(prefab, info.myPosition + offset, false, false, unitInfo, null);
		}
	}

	// The prefab of a unit class: the leader prefabs (GameManager.prefabs.chaseeConstructor) first
	// for a leader, then WorldGenerator's pedestrian constructors (prefabIndex into their prefabs)
	// and hero prefabs.
	private GameObject FindPrefab(UnitTypes unitType, int prefabIndex, bool forLeader)
	{
		ChaseeConstructor chasees = GamePrefabs != null ? GamePrefabs.chaseeConstructor : null;
		GameObject chaseePrefab = null;
		if (chasees != null && chasees.type == unitType && chasees.prefabs != null && chasees.prefabs.Length > 0)
		{
			Actor leader = chasees.prefabs[Mathf.Clamp(prefabIndex, 0, chasees.prefabs.Length - 1)];
			chaseePrefab = leader != null ? leader.gameObject : null;
		}
		if (forLeader && chaseePrefab != null)
		{
			return chaseePrefab;
		}
		WorldGenerator world = Singleton<WorldGenerator>.Instance;
		PedestrianInfo pedestrians = world != null && world.constructors != null ? world.constructors.pedestrianInfo : null;
		if (pedestrians != null)
		{
			foreach (PedestrianConstructor constructor in pedestrians.pedestrians)
			{
				if (constructor.type == unitType && constructor.prefabs != null && constructor.prefabs.Length > 0)
				{
					return constructor.prefabs[Mathf.Clamp(prefabIndex, 0, constructor.prefabs.Length - 1)];
				}
			}
			foreach (GameObject hero in pedestrians.heroes)
			{
				if (hero != null && hero.GetComponent<Unit>() != null && hero.GetComponent<Unit>().unitClass == unitType)
				{
					return hero;
				}
			}
		}
		return chaseePrefab;
	}

	#endregion

	#region helpers

	private static Prefabs GamePrefabs
	{
		get
		{
			return Singleton<GameManager>.Instance != null ? Singleton<GameManager>.Instance.prefabs : null;
		}
	}

	// Only the mob being played reacts to the world (an emptied one may outlive its world).
	private bool IsActiveMob
	{
		get
		{
			GameManager game = Singleton<GameManager>.Instance;
			return this != null && (game == null || game.GetMob() == null || game.GetMob() == this);
		}
	}

	private static void SetMinimapMarker(Actor actor, GameObject markerPrefab)
	{
		GlobalStuff.RemoveChildrenFromLayer(actor.gameObject, LayerMask.NameToLayer("Minimap"));
		if (markerPrefab != null)
		{
			GlobalStuff.AddAndAdjustMiniMapMarker(actor.gameObject, markerPrefab);
		}
	}

	// Listeners that were destroyed without unsubscribing (heroes of an earlier game) are skipped.
	internal static bool IsDeadTarget(System.Delegate handler)
	{
		return handler.Target is Object && (Object)handler.Target == null;
	}

	private static void RaiseUnit(UnitEventHandler unitEvent, Unit unit)
	{
		if (unitEvent == null)
		{
			return;
		}
		foreach (UnitEventHandler handler in unitEvent.GetInvocationList())
		{
			if (!IsDeadTarget(handler))
			{
				handler(unit);
			}
		}
	}

	#endregion
}
