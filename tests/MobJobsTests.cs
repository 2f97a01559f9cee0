using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J10-J18 and the Mob's rules: the leader, the mob and its members, played from a new game with the intro closed.</summary>
public class MobJobsTests
{
	static Mob Mob => GameRun.Game.GetMob();

	static Actor Leader => Mob.GetChaseeActor();

	static TargetController Controller => GameRun.Game.GetTargetController();

	static PlayerGUI Hud => GameRun.Game.GetPlayerManager().myGUIManager.GetPlayerGUIInstance();

	static void Play()
	{
		GameRun.Start();
		GameRun.Do("click ButtonNewGame", "frames 90", "click ButtonStart", "frames 2");
	}

	// A unit of that class standing as a pedestrian (tagged as LevelGenerator tags them) at the leader's side.
	static Actor Pedestrian(UnitTypes type, float dx = 0.3f, float dz = 0f)
	{
		GameObject go = (GameObject)Object.Instantiate(GamePrefabs.units[type], Leader.transform.position + new Vector3(dx, 0f, dz), Quaternion.identity);
		go.tag = "Pedestrian";
		return go.GetComponent<Actor>();
	}

	static string State(Actor actor) => actor.unit.GetCurrentState().GetType().Name;

	static float MeanDistanceToLeader() => Mob.GetAllActors().Average(a => Vector3.Distance(a.transform.position, Leader.transform.position));

	[Fact]
	public void J10_TheLeaderRunsWithTheKeysIdlesAfterAndPropsBlockIt()
	{
		Play();
		// With a mob around it: the mobsters make way.
		Pedestrian(UnitTypes.Citizen, 0.3f);
		Pedestrian(UnitTypes.Citizen, -0.3f);
		Pedestrian(UnitTypes.Citizen, 0f, 0.3f);
		GameRun.Do("frames 10");
		Vector3 start = Leader.transform.position;
		Input.SetAxis("HorizontalLeader", 1f);
		GameRun.Do("frames 30");
		Assert.Equal("Running", State(Leader));
		// 1 s at 1.68 (Constants.LEADER_STARTING_SPEED, a little more with each recruit).
		Assert.True(Leader.transform.position.x - start.x > 1.4f, start + " -> " + Leader.transform.position);
		// Positive vertical moves towards -Z, 1.4 times faster than across.
		start = Leader.transform.position;
		Input.SetAxis("HorizontalLeader", 0f);
		Input.SetAxis("VerticalLeader", 1f);
		GameRun.Do("frames 10");
		Assert.True(Leader.transform.position.z - start.z < -0.7f, start + " -> " + Leader.transform.position);
		Input.SetAxis("VerticalLeader", 0f);
		Input.SetAxis("HorizontalLeader", 0f);
		GameRun.Do("frames 20");
		Assert.Equal("Idle", State(Leader));

		// The teaser's small prop stands at (32, 0, -4): walking into it stops the leader short of it.
		Leader.transform.position = new Vector3(30f, 0f, -4f);
		GameRun.Do("hold HorizontalLeader 1 40");
		Assert.InRange(Leader.transform.position.x, 30.5f, 31.4f);
	}

	[Fact]
	public void J11_TheMobTargetMovesWithKeysAndMouseAndTheMobSteersAfterIt()
	{
		Play();
		Actor member = Pedestrian(UnitTypes.Citizen);
		GameRun.Do("frames 5");
		Assert.Equal(2, Mob.GetMobCount());
		float startX = member.transform.position.x;
		GameRun.Do("hold HorizontalMob 1 10");
		float max = Controller.GetDisplacementMaxDistance();
		Vector3 target = Mob.GetChaseePos();
		// The target point is clamped to the displacement radius around the leader, which stays put.
		Assert.InRange(target.x - Leader.transform.position.x, max - 0.05f, max + 0.05f);
		GameRun.Do("frames 20");
		Assert.True(member.transform.position.x > startX + 1f, member.transform.position + " target " + target);
		Assert.True(Vector3.Distance(member.transform.position, target) < 0.6f, member.transform.position + " target " + target);

		// The mouse, on the ground under the pointer, moves it too (action phase only).
		GameRun.Do("mouse 100 100", "frames 1");
		Assert.True(Vector3.Distance(Mob.GetChaseePos(), target) > 0.5f);
		Assert.True(Vector3.Distance(Mob.GetChaseePos(), Leader.transform.position) <= max + 0.05f);
	}

	[Fact]
	public void J12_DashQuadruplesTheSpeedForTheDashTimeThenTheCooldownBarFills()
	{
		Play();
		Actor member = Pedestrian(UnitTypes.Citizen);
		GameRun.Do("frames 5");
		float speed = Controller.GetSpeed();
		float memberSpeed = member.GetComponent<Vehicle>().MaxSpeed;
		string speedLabel = Hud.speedStat.text;
		// West, away from the tutorial's triggers.
		Input.SetAxis("HorizontalLeader", -1f);
		GameRun.Do("press Dash");
		Assert.Equal(speed * 4f, Controller.GetSpeed(), 3);
		Assert.Equal(memberSpeed * 4f, member.GetComponent<Vehicle>().MaxSpeed, 3);
		Assert.NotEqual(speedLabel, Hud.speedStat.text);
		Assert.Contains("Audio: Crowd/sfx_crowd_dash", GameRun.Log.ToString());
		// Constants.DASH_TIME 0.5 s = 15 frames; still running, so the cooldown bar shows.
		GameRun.Do("frames 15");
		Input.SetAxis("HorizontalLeader", 0f);
		Assert.Equal(speed, Controller.GetSpeed(), 3);
		Assert.Equal(memberSpeed, member.GetComponent<Vehicle>().MaxSpeed, 3);
		Assert.Equal(speedLabel, Hud.speedStat.text);
		Assert.NotNull(GameObject.Find("CooldownBar(Clone)"));
		GameRun.Do("frames 35");
		Assert.Null(GameObject.Find("CooldownBar(Clone)"));
	}

	[Fact]
	public void J13_ExpandSpreadsTheMobAndReleaseBringsTheWeightsBack()
	{
		Play();
		Pedestrian(UnitTypes.Citizen, 0.3f);
		Pedestrian(UnitTypes.Citizen, -0.3f);
		Pedestrian(UnitTypes.Citizen, 0f, 0.3f);
		GameRun.Do("frames 30");
		float gathered = MeanDistanceToLeader();
		Input.SetButton("Expand", true);
		GameRun.Do("frames 40");
		Assert.True(Mob.separation_Weight > 100f, "separation " + Mob.separation_Weight);
		Assert.Equal(0f, Mob.targetWeight);
		Assert.Contains("spreadText", GameHost.Labels());
		Assert.Equal("OrderingSpread", State(Leader));
		Assert.True(MeanDistanceToLeader() > gathered + 0.5f, gathered + " -> " + MeanDistanceToLeader());
		Input.SetButton("Expand", false);
		GameRun.Do("frames 8");
		Assert.Equal(5f, Mob.separation_Weight, 3);
		Assert.Equal(0.5f, Mob.targetWeight, 3);
		Assert.DoesNotContain("spreadText", GameHost.Labels());
		Assert.Equal("Idle", State(Leader));
	}

	[Fact]
	public void J14_TheAttackOrderSendsEveryMobsterAtTheEnemyAndSlowsTheSpeedLabel()
	{
		Play();
		Actor citizen = Pedestrian(UnitTypes.Citizen, 0.3f);
		Actor fighter = Pedestrian(UnitTypes.Fighter, -0.3f);
		GameRun.Do("frames 5");
		Unit enemy = ((GameObject)Object.Instantiate(GamePrefabs.units[UnitTypes.Soldier], Leader.transform.position + new Vector3(0f, 0f, 2f), Quaternion.identity)).GetComponent<Unit>();
		GameRun.Do("frames 2");
		float health = enemy.currentHealth;
		string speedLabel = Hud.speedStat.text;
		Input.SetButton("Attack", true);
		GameRun.Do("frames 1");
		Assert.Equal("OrderingAttack", State(Leader));
		Assert.Contains("attackText", GameHost.Labels());
		Assert.NotEqual(speedLabel, Hud.speedStat.text);
		Assert.Equal("Attacking", State(citizen));
		Assert.Equal("Attacking", State(fighter));
		GameRun.Do("frames 20");
		Assert.True(enemy.currentHealth < health || enemy.isDestroyed());
		Input.SetButton("Attack", false);
		GameRun.Do("frames 1");
		Assert.Equal("Idle", State(Leader));
		Assert.DoesNotContain("attackText", GameHost.Labels());
		Assert.Equal(speedLabel, Hud.speedStat.text);
	}

	[Fact]
	public void J15_DefendFreezesTheLeaderAndTheMobOnlyInTheActionPhase()
	{
		Play();
		Actor member = Pedestrian(UnitTypes.Citizen);
		GameRun.Do("frames 5");
		Vector3 start = Leader.transform.position;
		Input.SetButton("Defend", true);
		Input.SetAxis("HorizontalLeader", 1f);
		GameRun.Do("frames 10");
		Assert.True(Controller.defending);
		Assert.Equal("Defending", State(Leader));
		Assert.Equal("Defending", State(member));
		// Frozen: not walked (a mobster's push may nudge it).
		Assert.True(Leader.transform.position.x - start.x < 0.15f, start + " -> " + Leader.transform.position);
		Assert.Contains("defenseText", GameHost.Labels());
		Assert.Contains("Audio: Crowd/sfx_crowd_block", GameRun.Log.ToString());
		Input.SetButton("Defend", false);
		GameRun.Do("frames 10");
		Input.SetAxis("HorizontalLeader", 0f);
		Assert.False(Controller.defending);
		Assert.NotEqual("Defending", State(member));
		Assert.True(Leader.transform.position.x > start.x + 0.2f);

		// Paused, the order is not given.
		GameRun.Do("press Pause", "hold Defend 1 3");
		Assert.Equal("[ActionPhase, Pause]", GameRun.States);
		Assert.False(Controller.defending);
		Assert.NotEqual("Defending", State(Leader));
	}

	[Fact]
	public void J16_RecruitingGrowsTheMobTheHudTheStatsAndTheLeaderSpeed()
	{
		Play();
		int added = 0, counted = 0;
		Mob.OnNewUnitAdded += unit => added++;
		Mob.OnMobCountChanged += count => counted = count;
		float speed = GameRun.Game.GetPlayerManager().speed;
		string attack = Hud.attackStat.text, defense = Hud.defenseStat.text, hp = Hud.hpStat.text;
		Actor far = Pedestrian(UnitTypes.Citizen, 3f);
		Pedestrian(UnitTypes.Citizen, 0.3f);
		Pedestrian(UnitTypes.Fighter, -0.3f);
		GameRun.Do("frames 5");
		Assert.Equal(3, Mob.GetMobCount());
		Assert.Equal(2, added);
		Assert.Equal(3, counted);
		Assert.Equal("Pedestrian", far.tag);
		Assert.NotEqual(attack, Hud.attackStat.text);
		Assert.NotEqual(defense, Hud.defenseStat.text);
		Assert.NotEqual(hp, Hud.hpStat.text);
		Assert.Equal(3f, StatsManager.Instance.maxMobSizeCL);
		Assert.True(StatsManager.Instance.maxMobAttackCL > 0f);
		Assert.True(GameRun.Game.GetPlayerManager().speed > speed);
		Assert.Contains("Audio: UI & HUD/sfx_unit_acquire_gen_1", GameRun.Log.ToString());
	}

	[Fact]
	public void J17_AHeroJoinsIsShowcasedAndAppliesItsAbility_TheOracleFreesOneAndPrizesFollowTheWorld()
	{
		Play();
		float attack = Leader.unit.GetAttack();
		Actor heracles = Pedestrian(UnitTypes.HeroHeracles);
		GameRun.Do("frames 10");
		Assert.Equal(1, Mob.GetHeroCount());
		Assert.Contains("Heracles Attack +50%", GameHost.Labels());
		// The ability comes after the 2 s showcase: attack +50% for every unit.
		Assert.Equal(1f, Mob.GetAttackModifier());
		GameRun.Do("frames 60");
		Assert.Equal(1.5f, Mob.GetAttackModifier());
		Assert.Equal(attack * 1.5f, Leader.unit.GetAttack(), 3);
		// Made solid again after its rise, the hero comes down on the ground beside the leader, not on him.
		Assert.True(heracles.transform.position.y < 0.1f, "hero at " + heracles.transform.position);
		Assert.Equal(2f, StatsManager.Instance.maxMobSizeCL);

		// Snake widens the threat radius while it is in the mob; its death takes back what it added.
		float threat = Mob.GetThreatRadiusModifier();
		Actor snake = Pedestrian(UnitTypes.HeroSnake, -0.3f);
		GameRun.Do("frames 70");
		Assert.Equal(threat + 1.25f, Mob.GetThreatRadiusModifier(), 3);
		snake.unit.AutoDeath();
		GameRun.Do("frames 2");
		Assert.Equal(threat, Mob.GetThreatRadiusModifier(), 3);

		// Delphi's oracle: its six quest props destroyed, the tent breaks and frees a hero the market does not sell.
		WorldJobsTests.ToDelphi();
		OracleTent tent = Object.FindObjectOfType<OracleTent>();
		WorldJobsTests.DestroyQuestProps();
		GameRun.Do("frames 30");
		Assert.False(tent.gameObject.activeSelf);
		Assert.True(tent.destroyed.activeSelf);
		Hero freed = Object.FindObjectsOfType<Hero>().Single(h => h.CompareTag("Pedestrian") && Vector3.Distance(h.transform.position, tent.transform.position) < 1f);
		Assert.False(MarketManager.Instance.IsHeroSold(freed.unitClass));
		Assert.Single(Object.FindObjectsOfType<Hero>(), h => h.unitClass == freed.unitClass);

		// The prizes follow the world: in Ephesos (world 3) the heroes of a prize are worth three levels (a
		// level-three hero such as Pandora, a Two and a One, or three Ones).
		WorldJobsTests.Autowin("WorldSparta");
		WorldJobsTests.Autowin("WorldEphesos");
		foreach (PrizeInstantiator spot in Object.FindObjectsOfType<PrizeInstantiator>())
		{
			Assert.Equal(3, Object.FindObjectsOfType<Hero>().Where(h => Vector3.Distance(h.transform.position, spot.transform.position) < 1.5f)
				.Select(h => MarketManager.Instance.GetHeroPrizeLevel(h.unitClass)).Where(l => l != HeroPrizeLevel.None).Sum(l => (int)l + 1));
		}
	}

	[Fact]
	public void J18_APhilosopherTakesOverWhenTheLeaderDiesAndTheControlsAndCameraFollowIt()
	{
		Play();
		Actor oldLeader = Leader;
		Actor philosopher = Pedestrian(UnitTypes.Philosopher);
		Pedestrian(UnitTypes.Citizen, -0.3f);
		GameRun.Do("frames 5");
		Assert.Equal(3, Mob.GetMobCount());
		oldLeader.unit.AutoDeath();
		GameRun.Do("frames 2");
		Assert.Same(philosopher, Leader);
		Assert.Same(philosopher.gameObject, Controller.gameObject);
		Assert.Equal(2, Mob.GetMobCount());
		Assert.DoesNotContain(philosopher, Mob.GetAllActors());
		GameRun.Do("hold HorizontalLeader 1 30", "frames 30");
		Assert.True(philosopher.transform.position.x > oldLeader.transform.position.x + 1f);
		Assert.Equal(philosopher.transform.position.x, Camera.main.transform.position.x, 1);
		Assert.Equal("[ActionPhase]", GameRun.States);
	}

	// The mob: the mob limit, the loss with no philosopher left.
	[Fact]
	public void MobRules_LimitAndDefeat()
	{
		Play();
		Pedestrian(UnitTypes.Citizen, 0.3f);
		Pedestrian(UnitTypes.Fighter, -0.3f);
		Pedestrian(UnitTypes.HeroHeracles, 0f, 0.3f);
		GameRun.Do("frames 5");
		// A full mob takes nobody more.
		Mob.AdjustMobLimitExtension(Mob.GetMobCount() - Mob.GetMobLimit());
		Actor refused = Pedestrian(UnitTypes.Citizen, 0.2f, -0.2f);
		GameRun.Do("frames 5");
		Assert.Equal("Pedestrian", refused.tag);
		Assert.Equal(4, Mob.GetMobCount());

		// No philosopher left when the leader dies: the game is lost.
		Leader.unit.AutoDeath();
		GameRun.Do("frames 40");
		Assert.Equal("[ActionPhase, Defeat]", GameRun.States);
		Assert.Contains("Retry", GameHost.Labels());
	}
}
