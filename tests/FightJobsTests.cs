using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>J19-J23 and J40 (fights, props and buildings, items, the market, hazards) and the unit rules
/// played from the start: the teaser with the intro closed, or Delphi for the market.</summary>
public class FightJobsTests
{
	static Mob Mob => GameRun.Game.GetMob();

	static StatsManager Stats => Singleton<StatsManager>.Instance;

	// The teaser (sandbox start, intro closed) with the leader moved onto the tutorial field and
	// these units joined as the market would add them.
	static void Play(Vector3 leaderAt, params UnitTypes[] members)
	{
		GameRun.Start(true);
		GameRun.Do("frames 90", "click ButtonStart", "frames 2");
		Mob.GetChaseeActor().transform.position = leaderAt;
		foreach (UnitTypes type in members)
		{
			Mob.SpawnAndAddUnit(type, false);
		}
		GameRun.Do("frames 2");
	}

	static T Spawn<T>(GameObject prefab, Vector3 at) where T : Component
	{
		return ((GameObject)Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<T>();
	}

	static Unit[] Members(UnitTypes type)
	{
		return Mob.GetActorsOfType(type).Select(a => a.unit).ToArray();
	}

	[Fact]
	public void J19_TheMobKillsTheTutorialSoldierAndTheStatsCountIt()
	{
		Play(new Vector3(40f, 0f, 0f), UnitTypes.Fighter, UnitTypes.Fighter, UnitTypes.Fighter);
		Enemy soldier = Object.FindObjectsOfType<Enemy>().Single(e => e.unitClass == UnitTypes.SoldierTutorial);
		GameRun.Do("hold Attack 1 150");
		Assert.True(soldier.isDestroyed());
		Assert.Equal(1, Stats.enemiesDefeatedCL);
		Assert.True(Stats.totalDamageCL > 0f && Stats.maxDamageCL > 0f);
		// A healer in the mob mends a wounded mobster beside it by about 0.5 a second.
		Mob.SpawnAndAddUnit(UnitTypes.Healer, false);
		Unit healer = Members(UnitTypes.Healer).Single(), wounded = Members(UnitTypes.Fighter)[0];
		wounded.transform.position = healer.transform.position + new Vector3(0.5f, 0f, 0f);
		wounded.currentHealth -= 5f;
		float health = wounded.currentHealth;
		GameRun.Do("frames 120");
		Assert.True(wounded.currentHealth - health > 0.75f);
		// The stats count the damage dealt: what a tough soldier loses, times its defense factor, each hit rounded.
		float total = Stats.totalDamageCL;
		Unit tough = Spawn<Unit>(GamePrefabs.units[UnitTypes.Soldier], Mob.GetChaseeActor().transform.position + new Vector3(1f, 0f, 0f));
		GameRun.Do("frames 1");
		tough.currentHealth = 1000f;
		GameRun.Do("hold Attack 1 60");
		float dealt = (1000f - tough.currentHealth) * tough.GetDefense() * 0.1f;
		Assert.True(dealt > 0f);
		Assert.InRange(Stats.totalDamageCL - total, dealt * 0.9f, dealt * 1.1f);
	}

	[Fact]
	public void J20_AttackOrderDestroysAPropWithItsItemAndABuildingOpensThePathGraph()
	{
		Play(new Vector3(30f, 0f, 4.3f), UnitTypes.Fighter, UnitTypes.Fighter, UnitTypes.Fighter, UnitTypes.Fighter, UnitTypes.Fighter, UnitTypes.Fighter);
		Building fountain = Object.FindObjectsOfType<Building>().Single(b => b.transform.position.x == 30f);
		Prop prop = Object.FindObjectsOfType<Prop>().Single(p => p.forceItem == itemType.Healing);
		// The tutorial's graph is scanned three (game) seconds after the world is generated.
		GameRun.Do("frames 90");
		GridGraph graph = (GridGraph)AstarPath.activeInstance.astarData.graphs.Single();
		Assert.False(graph.IsWalkable(Node(graph, fountain.transform.position)));
		GameRun.Do("hold Attack 1 240");
		Assert.True(prop == null);
		Assert.True(fountain.isDestroyed() && !fountain.gameObject.activeSelf && fountain.destroyed.activeSelf);
		Assert.Equal(1, Stats.propsDestroyedCL);
		Assert.Equal(1, Stats.buildingsDestroyedCL);
		Assert.Single(Object.FindObjectsOfType<ItemHealing>());
		Assert.True(graph.IsWalkable(Node(graph, new Vector3(30f, 0f, 6f))));
		// A prop brought to exactly zero is destroyed once; a later hit misses.
		Prop other = Object.FindObjectsOfType<Prop>().OrderBy(p => Vector3.Distance(p.transform.position, new Vector3(32f, 0f, -4f))).First();
		Assert.Equal(AttackResult.Kill, other.TakeDamage(null, other.currentHealth * other.defense * 0.2f));
		Assert.Equal(AttackResult.Miss, other.TakeDamage(null, 1f));
		Assert.Equal(2, Stats.propsDestroyedCL);
	}

	static int Node(GridGraph graph, Vector3 at)
	{
		return Enumerable.Range(0, graph.Width * graph.Depth).OrderBy(i => Vector3.Distance(graph.NodePosition(i), new Vector3(at.x, graph.center.y, at.z))).First();
	}

	[Fact]
	public void J21_ASlaveTouchingAnItemCarriesItAndTheHudSlotLightsUntilItDiesAndDropsIt()
	{
		Play(new Vector3(38f, 0f, 0f), UnitTypes.Slave);
		Slave slave = (Slave)Members(UnitTypes.Slave).Single();
		PlayerGUI hud = Object.FindObjectOfType<PlayerGUI>();
		Item item = Spawn<Item>(GamePrefabs.items.Single(c => c.itemType == itemType.Shield).prefab, slave.transform.position + new Vector3(0.3f, 0f, 0f));
		Assert.False(hud.itemActive[(int)itemType.Shield - 1].gameObject.activeSelf);
		GameRun.Do("frames 5");
		Assert.True(slave.IsCarryingItem());
		Assert.Same(slave.transform, item.transform.parent);
		Assert.True(hud.itemActive[(int)itemType.Shield - 1].gameObject.activeSelf);
		slave.AutoDeath();
		GameRun.Do("frames 2");
		Assert.Null(item.transform.parent);
		Assert.False(hud.itemActive[(int)itemType.Shield - 1].gameObject.activeSelf);
		GameRun.Do("press ItemShield");
		Assert.Equal(0, Stats.shieldUseCL);

		// A phantom mob carried into a world change goes with the old mob: its slot goes off too.
		Mob.SpawnAndAddUnit(UnitTypes.Slave, false);
		slave = (Slave)Members(UnitTypes.Slave).Single();
		Spawn<Item>(GamePrefabs.items.Single(c => c.itemType == itemType.PhantomMob).prefab, slave.transform.position + new Vector3(0.3f, 0f, 0f));
		GameRun.Do("frames 5");
		Assert.True(hud.itemActive[(int)itemType.PhantomMob - 1].gameObject.activeSelf);
		GameRun.Do("type autowin", "frames 450");
		Assert.Equal("WorldDelphi", Application.loadedLevelName);
		Assert.All(hud.itemActive, slot => Assert.False(slot.gameObject.activeSelf));
	}

	[Fact]
	public void J22_BombShieldHealingAndPhantomMobDoWhatTheySayAndTheirSlotsGoOff()
	{
		Play(new Vector3(38f, 0f, 0f), UnitTypes.Slave, UnitTypes.Slave, UnitTypes.Slave, UnitTypes.Slave, UnitTypes.Citizen);
		Unit[] slaves = Members(UnitTypes.Slave);
		for (int i = 0; i < 4; i++)
		{
			Spawn<Item>(GamePrefabs.items[i].prefab, slaves[i].transform.position + new Vector3(0.3f, 0f, 0f));
		}
		GameRun.Do("frames 5");
		PlayerGUI hud = Object.FindObjectOfType<PlayerGUI>();
		Assert.All(hud.itemActive, slot => Assert.True(slot.gameObject.activeSelf));
		Vector3 bomb = Object.FindObjectOfType<ItemBomb>().transform.position;
		Unit near = Spawn<Unit>(GamePrefabs.units[UnitTypes.Soldier], bomb + new Vector3(1f, 0f, 0f));
		Unit far = Spawn<Unit>(GamePrefabs.units[UnitTypes.Soldier], bomb + new Vector3(2.5f, 0f, 0f));
		Unit citizen = Members(UnitTypes.Citizen).Single();
		citizen.TakeDamage(null, 8f, true);
		GameRun.Do("press ItemBomb");
		Assert.True(near.isDestroyed());
		Assert.False(far.isDestroyed());
		GameRun.Do("press ItemShield");
		Assert.Equal(AttackResult.Miss, citizen.TakeDamage(null, 100f));
		GameRun.Do("press ItemHealing");
		Assert.Equal(citizen.GetMaxHealth(), citizen.currentHealth);
		int count = Mob.GetMobCount();
		GameRun.Do("press ItemPhantomMob");
		Assert.Equal(count + 10, Mob.GetMobCount());
		Assert.All(hud.itemActive, slot => Assert.False(slot.gameObject.activeSelf));
		Assert.True(Stats.bombUseCL == 1 && Stats.shieldUseCL == 1 && Stats.healingUseCL == 1 && Stats.phantomMobUseCL == 1);
		GameRun.Do("frames 300");
		Assert.Equal(AttackResult.Hit, citizen.TakeDamage(null, 1f));
	}

	[Fact]
	public void J23_TheMarketWindowSellsAHeroForItsPriceOnlyAndPauseClosesIt()
	{
		// Delphi, the first world with a market, reached with the "autowin" cheat.
		GameRun.Start(true);
		GameRun.Do("frames 90", "click ButtonStart", "frames 2", "type autowin", "frames 300");
		for (int frames = 0; frames < 300 && GameRun.States != "[ActionPhase]"; frames += 30)
		{
			GameRun.Do("frames 30");
		}
		Assert.Equal("WorldDelphi", Application.loadedLevelName);
		// The world's pedestrians, picked by rarity, include philosophers (rare): the market's price can be met.
		Assert.Contains(Singleton<WorldGenerator>.Instance.constructors.pedestrianInfo.pedestrians, p => p.type == UnitTypes.Philosopher && p.rarity == RarityType.rare);
		for (int i = 0; i < 5; i++)
		{
			Mob.SpawnAndAddUnit(UnitTypes.Philosopher, false);
		}
		// The market building's trigger, where LevelTrigger puts it, under the leader's feet.
		Object.Instantiate(GamePrefabs.markets[1], Mob.GetLeaderPos(), Quaternion.identity);
		GameRun.Do("frames 30");
		Assert.Equal("[ActionPhase, Market]", GameRun.States);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Object.FindObjectOfType<WindowMarket>());
		Assert.Equal(4, MarketManager.Instance.currentWorldMarket.Count);
		// The first row: Socrates for 4 philosophers.
		GameRun.Do("click MarketButton(Clone)");
		Assert.Equal(1, Mob.GetUnitTypeCount(UnitTypes.Philosopher));
		Assert.Equal(1, Mob.GetUnitTypeCount(UnitTypes.HeroSocrates));
		Assert.Equal(3, MarketManager.Instance.currentWorldMarket.Count);
		Assert.Equal(4, Stats.unitsSoldCL);
		// Heracles wants 6 fighters: the mob has none, nothing is sold.
		GameRun.Do("frames 2", "click MarketButton(Clone)");
		Assert.Equal(3, MarketManager.Instance.currentWorldMarket.Count);
		GameRun.Do("press Pause", "frames 2");
		Assert.Equal("[ActionPhase]", GameRun.States);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Object.FindObjectOfType<WindowMarket>());
	}

	static Unit Pedestrian(Vector3 at)
	{
		Unit unit = Spawn<Unit>(GamePrefabs.units[UnitTypes.Citizen], at);
		unit.gameObject.tag = "Pedestrian";
		return unit;
	}

	// One of the hazards the chunks placed, with no unit on it yet.
	static T Hazard<T>() where T : Component
	{
		return Object.FindObjectsOfType<T>().First(h => !Object.FindObjectsOfType<Unit>().Any(u => Vector3.Distance(u.transform.position, h.transform.position) < 1.5f));
	}

	[Fact]
	public void J40_TrapsFirePitsBarrelsGeysersFlyAwayAndHallucinationsActOnTheUnitsThatTouchThem()
	{
		// Delphi's first level, whose chunks hold every hazard; the world's own pedestrians and enemies walk onto them
		// (the leader made immortal: the enemies around would kill him before the geyser erupts).
		WorldJobsTests.ToDelphi();
		GameRun.Do("type iddqd");
		Actor[] before = Mob.GetAllActors();
		Mob.SpawnAndAddUnit(UnitTypes.Citizen, false);
		Unit mobster = Mob.GetAllActors().Except(before).Single().unit;
		Actor leader = Mob.GetChaseeActor();
		Unit[] walkers = Object.FindObjectsOfType<RegularUnit>().Where(u => u.CompareTag("Pedestrian")).Take(3).ToArray();
		Unit trapped = walkers[0], burnt = walkers[1], fallen = walkers[2];
		trapped.transform.position = Hazard<BearTrap>().transform.position;
		burnt.transform.position = Hazard<ContinousFire>().transform.position;
		fallen.transform.position = Hazard<Pit>().transform.position + new Vector3(0.5f, 0f, 0f);
		WorldJobsTests.Teleport(Hazard<HallucinatoryTerrain>().transform.position);
		mobster.transform.position = Hazard<FlyAwayArea>().transform.position;
		GameRun.Do("frames 15");
		Assert.True(trapped.currentHealth < trapped.GetMaxHealth());
		Assert.True(burnt.currentHealth < burnt.GetMaxHealth());
		Assert.Same(fallen.unitStates.flyingAway, fallen.GetCurrentState());
		Assert.Same(mobster.unitStates.flyingAway, mobster.GetCurrentState());
		Assert.NotNull(Camera.main.GetComponent<TwirlEffect>());
		Assert.NotNull(Camera.main.GetComponent<ScreenOverlay>());
		ExplodingBarrel barrel = Hazard<ExplodingBarrel>();
		Enemy enemy = Object.FindObjectsOfType<Enemy>().First();
		enemy.transform.position = barrel.transform.position + new Vector3(1f, 0f, 0f);
		float health = enemy.currentHealth;
		barrel.TakeDamage(null, 100f);
		Assert.True(enemy.currentHealth < health);
		// A geyser erupts 3 to 5 seconds after its level wakes (the exit's trigger wakes the next one) and holds
		// whom it catches for 3 seconds.
		WorldJobsTests.Teleport(WorldJobsTests.Holder(0).levelExit.transform.position);
		GameRun.Do("frames 2");
		WorldJobsTests.Teleport(WorldJobsTests.Holder(1).GetComponentInChildren<PosidonRay>().transform.position);
		GameRun.Do("frames 160");
		Assert.True(fallen == null);
		Assert.NotNull(leader.GetComponent<PosidonRayTarget>());
		Assert.Same(leader.unit.unitStates.helpless, leader.unit.GetCurrentState());
	}

	// Unit: defense and defending lessen a hit, pierceDefense takes it whole; a kill raises the death events and is final;
	// the state stack, and a stun that refuses other states until its time is up.
	[Fact]
	public void UnitRules_DamageDeathAndTheStateStack()
	{
		Play(new Vector3(38f, 0f, 0f), UnitTypes.Citizen);
		Unit citizen = Members(UnitTypes.Citizen).Single();
		Unit soldier = Spawn<Unit>(GamePrefabs.units[UnitTypes.Soldier], new Vector3(46f, 0f, -10f));
		float taken, defended;
		soldier.TakeDamage(null, 4f, out taken, true);
		Assert.Equal(4f, taken, 3);
		soldier.TakeDamage(null, 4f, out taken);
		Assert.True(taken < 4f);
		citizen.TakeDamage(null, 4f, out taken);
		citizen.StartDefend();
		citizen.TakeDamage(null, 4f, out defended);
		citizen.StopDefend();
		Assert.True(defended < taken);

		// A kill: OnDeath and the killer's OnKill are raised, dying is final and the body goes.
		Unit killed = null;
		Actor dead = null;
		citizen.OnKill += (killer, victim) => killed = victim;
		soldier.OnDeath += actor => dead = actor;
		citizen.SetTarget(soldier);
		while (!soldier.isDestroyed())
		{
			citizen.AttackTarget();
		}
		Assert.Same(soldier, killed);
		Assert.Same(soldier.myActor, dead);
		Assert.Same(soldier.unitStates.dying, soldier.GetCurrentState());
		Assert.Equal(AttackResult.Miss, soldier.TakeDamage(null, 10f));
		Assert.False(soldier.SetState(soldier.unitStates.idle));
		Assert.Equal(1, Stats.enemiesDefeatedCL);
		GameRun.Do("frames 150");
		Assert.True(soldier == null);

		Unit unit = Pedestrian(new Vector3(30f, 0f, -10f));
		GameRun.Do("frames 2");
		UnitStates states = unit.unitStates;
		Assert.True(unit.PushState(states.running));
		Assert.True(unit.PushState(states.hidden));
		Assert.True(unit.IsStealthModeActive());
		unit.PopState();
		Assert.Same(states.running, unit.GetCurrentState());
		unit.PopState();
		Assert.Same(states.idle, unit.GetCurrentState());
		unit.SetStunState(0.5f, null);
		Assert.Same(states.stunned, unit.GetCurrentState());
		Assert.False(unit.PushState(states.running));
		GameRun.Do("frames 20");
		Assert.Same(states.idle, unit.GetCurrentState());
		unit.AutoDeath();
		Assert.Same(states.dying, unit.GetCurrentState());
	}
}
