using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// J24-J30: quests, levels, final waves, bosses, victory, defeat and restart, started as the host starts the game.
public class WorldJobsTests
{
	// New game, intro closed, then the "autowin" cheat: Delphi (world 1) with its five generated levels.
	internal static void ToDelphi()
	{
		GameRun.Start();
		GameRun.Do("click ButtonNewGame", "frames 90", "click ButtonStart", "frames 30");
		Autowin("WorldDelphi");
		GameRun.Do("frames 2");
	}

	// After a world won: Sparta played, its HUD shown, nothing thrown on the way.
	static void SpartaLoadsWithTheHud()
	{
		Until(() => GameRun.States == "[ActionPhase]" && Application.loadedLevelName == "WorldSparta", 600);
		GameRun.Do("frames 30");
		Assert.True(GameRun.Game.GetPlayerManager().GetGUIManager().IsGUIShown());
		Assert.DoesNotContain("Exception", GameRun.Log.ToString());
	}

	// The "autowin" cheat, then the next world played with its first quest on.
	internal static void Autowin(string world)
	{
		GameRun.Do("type autowin");
		Until(() => GameRun.States == "[ActionPhase]" && Application.loadedLevelName == world && Singleton<QuestManager>.Instance.GetCurrentQuestProgress() != string.Empty, 600);
	}

	internal static void Until(System.Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i += 5)
		{
			GameRun.Do("frames 5");
		}
		Assert.True(done());
	}

	internal static Actor Leader
	{
		get { return GameRun.Game.GetMob().GetChaseeActor(); }
	}

	// The whole mob, keeping its members around the leader.
	internal static void Teleport(Vector3 position)
	{
		Vector3 offset = position - Leader.transform.position;
		foreach (Actor actor in GameRun.Game.GetMob().GetAllActorsAndLeader())
		{
			actor.transform.position += offset;
			actor.rigidbody.position = actor.transform.position;
		}
	}

	internal static LevelHolder Holder(int level)
	{
		return GameObject.Find("LevelHolder" + level).GetComponent<LevelHolder>();
	}

	internal static void KillEnemies(System.Func<Enemy, bool> which = null)
	{
		foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>().Where(e => e.CompareTag("Enemy") && (which == null || which(e))))
		{
			enemy.AutoDeath();
		}
		GameRun.Do("frames 2");
	}

	// Through the exit of each level and the entrance of the next, up to the boss arena.
	internal static void ToArena()
	{
		for (int level = 1; level < 5; level++)
		{
			KillEnemies();
			Teleport(Holder(level - 1).levelExit.transform.position);
			GameRun.Do("frames 2");
			Teleport(Holder(level).levelEntrance.transform.position);
			GameRun.Do("frames 3");
		}
		Assert.Equal(4, GameRun.Game.GetCurrentLevelIndex());
	}

	// Delphi's first level holds the oracle's tent and its six quest props (the start chunk): destroying them is the quest.
	internal static void DestroyQuestProps()
	{
		foreach (QuestItem item in Object.FindObjectsOfType<QuestItem>())
		{
			item.GetComponent<Prop>().TakeDamage(null, 10000f, true);
		}
		GameRun.Do("frames 2");
	}

	// Walks the leader along a side (x or z) for that many frames; a positive VerticalLeader walks toward -z (TargetController).
	internal static void Walk(Vector3 dir, int frames)
	{
		GameRun.Do(dir.x != 0 ? "hold HorizontalLeader " + dir.x + " " + frames : "hold VerticalLeader " + -dir.z + " " + frames);
	}

	[Fact]
	public void J24_TheLevelQuestShowsItsProgressAndOpensTheExitWhenDone()
	{
		ToDelphi();
		Assert.Contains("Destroy the oracle's tent 0/6", GameHost.Labels());
		// Enemies and other props do not count (the mob meter they raise settles).
		KillEnemies();
		Object.FindObjectsOfType<Prop>().First(p => p.GetComponent<QuestItem>() == null).TakeDamage(null, 10000f, true);
		GameRun.Do("frames 60");
		Assert.Contains("Destroy the oracle's tent 0/6", GameHost.Labels());
		QuestItem[] props = Object.FindObjectsOfType<QuestItem>();
		Assert.Equal(6, props.Length);
		props[0].GetComponent<Prop>().TakeDamage(null, 10000f, true);
		GameRun.Do("frames 2");
		Assert.Contains("Destroy the oracle's tent 1/6", GameHost.Labels());

		LevelTrigger exit = Holder(0).levelExit.GetComponent<LevelTrigger>();
		Assert.True(exit.mainCollider.enabled);
		// With every hero already handed out, the tent still breaks, and frees none.
		OracleTent tent = Object.FindObjectOfType<OracleTent>();
		Singleton<WorldGenerator>.Instance.heroConstructorDictionary.Clear();
		DestroyQuestProps();
		Assert.Contains("Destroy the oracle's tent 6/6", GameHost.Labels());
		Assert.Contains("Audio: UI & HUD/sfx_area_finished", GameRun.Log.ToString());
		PlayerGUI hud = GameRun.Game.GetPlayerManager().GetGUIManager().GetPlayerGUIInstance();
		Assert.Single(new[] { hud.arrowNorth, hud.arrowSouth, hud.arrowEast, hud.arrowWest }, a => a.gameObject.activeSelf);
		GameRun.Do("frames 70");
		Assert.Equal("arcoAbierto4x2", exit.doorMinimap.CurrentSprite.name);
		Assert.False(exit.mainCollider.enabled);
		Assert.True(tent.destroyed.activeSelf);
		Assert.DoesNotContain(Object.FindObjectsOfType<Hero>(), h => h.CompareTag("Pedestrian") && Vector3.Distance(h.transform.position, tent.transform.position) < 1f);
	}

	[Fact]
	public void J25_WalkingThroughTheOpenedExitAdvancesTheLevelAndClosesTheDoorsBehind()
	{
		ToDelphi();
		// The world laid out from its chunks: five levels, entrances and exits joined, the boss arena last.
		LevelGenerator levels = Singleton<LevelGenerator>.Instance;
		for (int level = 0; level < 5; level++)
		{
			Assert.Equal(level > 0, Holder(level).levelEntrance != null);
			Assert.Equal(level < 4, Holder(level).levelExit != null);
		}
		Assert.Equal(36f, Vector3.Distance(levels.GetLevelCenter(0), levels.GetLevelCenter(1)), 2);
		Assert.Contains(Holder(4).GetComponentsInChildren<Chunk>(true), c => c.hasBoss);
		Assert.False(Holder(1).GetComponentInChildren<Chunk>(true).gameObject.activeSelf);

		// The exit's closed gate holds the leader, and so do the level's edges.
		KillEnemies();
		LevelTrigger exit = Holder(0).levelExit.GetComponent<LevelTrigger>();
		Vector3 dir = exit.GetComponent<MinimapTrigger>().direction;
		Vector3 gate = exit.mainCollider.transform.position;
		Teleport(gate - dir * 2f);
		Walk(dir, 60);
		Assert.Equal(0, GameRun.Game.GetCurrentLevelIndex());
		Assert.True(Vector3.Dot(Leader.transform.position - gate, dir) < 0f, "leader at " + Leader.transform.position);
		Vector3 side = new Vector3(dir.z, 0f, dir.x);
		Teleport(levels.GetLevelCenter(0) + side * 15f);
		Walk(side, 60);
		Assert.InRange(Vector3.Dot(Leader.transform.position - levels.GetLevelCenter(0), side), 16f, 18f);

		// Opened, the exit lets a mob of 20 or more, walking from the level's centre, through before it closes.
		for (int i = 0; i < 20; i++)
		{
			GameRun.Game.GetMob().SpawnAndAddUnit(UnitTypes.Citizen, false);
		}
		DestroyQuestProps();
		Teleport(levels.GetLevelCenter(0));
		GameRun.Do("frames 70");
		Until(() =>
		{
			// The enemies of the level the exit wakes would stand in the way.
			Walk(dir, 5);
			KillEnemies();
			return Vector3.Dot(Leader.transform.position - gate, dir) > 15f;
		}, 900);

		Assert.Equal(1, GameRun.Game.GetCurrentLevelIndex());
		Assert.Contains("Delphi 1 - 2", GameHost.Labels());
		Assert.True(Holder(1).GetComponentInChildren<Chunk>().gameObject.activeInHierarchy);
		Assert.Equal("arcoCerrado4x2", exit.doorMinimap.CurrentSprite.name);
		// The entrance closes once the whole mob has passed it, and nobody is left behind the closed exit.
		LevelTrigger entrance = Holder(1).levelEntrance.GetComponent<LevelTrigger>();
		Until(() => entrance.mainCollider.enabled, 600);
		Assert.Equal("arcoCerrado4x2", entrance.doorMinimap.CurrentSprite.name);
		Assert.All(GameRun.Game.GetMob().GetAllActorsAndLeader(), a => Assert.True(Vector3.Dot(a.transform.position - gate, dir) > 0f, a.name + " at " + a.transform.position));
	}

	[Fact]
	public void J26_TenWavesOnThePadThenFadeOutAndVictory()
	{
		ToDelphi();
		ToArena();
		Teleport(Object.FindObjectOfType<EnemyDropTriggerHard>().transform.position);
		System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
		System.Func<Enemy, bool> wave = e => e.transform.parent != null && e.transform.parent.name == "EnemyHolder";
		// The first wave drops within reach of the pad: its enemies come for the leader waiting there.
		Until(() =>
		{
			seen.UnionWith(GameHost.Labels().Where(l => l.Contains("/10") || l.Contains("WAVE")));
			return Object.FindObjectsOfType<Enemy>().Any(e => wave(e) && Vector3.Distance(e.transform.position, Leader.transform.position) < 1.5f);
		}, 300);
		Actor captive = null;
		Until(() =>
		{
			seen.UnionWith(GameHost.Labels().Where(l => l.Contains("/10") || l.Contains("WAVE")));
			seen.Add(GameRun.States);
			// J17: the cage a third wave leaves holds its hero until it breaks.
			HeroCage cage = Object.FindObjectOfType<HeroCage>();
			if (captive == null && cage != null && cage.GetCaptiveHero() != null)
			{
				captive = cage.GetCaptiveHero();
				Assert.Equal("Untagged", captive.tag);
				cage.TakeDamage(null, 1000f);
				Assert.Equal("Pedestrian", captive.tag);
			}
			KillEnemies(wave);
			return GameRun.States.EndsWith("Victory]");
		}, 2400);
		Assert.Contains("GET READY FOR WAVE ", seen);
		Assert.Equal(9, seen.Count(l => l.EndsWith("/10")));
		Assert.Contains("GET READY FOR THE FINAL WAVE", seen);
		Assert.Contains("[ActionPhase, FadeOut]", seen);
		Assert.NotNull(captive);
		Assert.NotNull(Object.FindObjectOfType<GUIWindowVictory>());
		Assert.Equal(0f, Time.timeScale);

		// J28: the victory window goes on to the next world, with the HUD back.
		GameRun.Do("click ButtonContinue");
		SpartaLoadsWithTheHud();
	}

	[Fact]
	public void J27_ReachingApolloWakesHimHisLifeMeterFollowsHimAndHisDeathEndsTheWorld()
	{
		ToDelphi();
		ToArena();
		Boss apollo = Object.FindObjectOfType<Boss>();
		Assert.Equal(UnitTypes.Apollo, apollo.unitClass);
		Assert.Contains("Defeat Apollo 0%", GameHost.Labels());
		GUIBossLifeMeter meter = GameRun.Game.GetPlayerManager().GetGUIManager().GetPlayerGUIInstance().bossLifeMeter;
		Assert.True(meter.gameObject.activeInHierarchy);
		Assert.Equal(meter.MAX_SCALE_X, meter.lifeBar.width);

		Teleport(GameObject.Find("BossTrigger").transform.position);
		GameRun.Do("frames 90");
		Assert.Contains("Audio: Enemies/Bosses/Apollo/sfx_boss_apollo_arrow_fly", GameRun.Log.ToString());
		apollo.TakeDamage(null, apollo.GetMaxHealth() / 2f, true);
		GameRun.Do("frames 2");
		Assert.Equal(meter.MAX_SCALE_X / 2, meter.lifeBar.width);
		Assert.Contains("Defeat Apollo 50%", GameHost.Labels());
		// Hurt, he moves between his waypoints at about his speed cap (4.5 a second), not flung by his chase force.
		GameRun.Do("type iddqd");
		float fastest = 0f;
		for (int i = 0; i < 120; i++)
		{
			Vector3 was = apollo.transform.position;
			GameRun.Do("frames 10");
			fastest = Mathf.Max(fastest, Vector3.Distance(was, apollo.transform.position));
		}
		Assert.InRange(fastest, 0f, 1.5f);

		apollo.AutoDeath();
		SpartaLoadsWithTheHud();
	}

	[Fact]
	public void J27_ArtemisKeepsToHerArenaAndCagesTheMob_HermesIsHisOwnQuest()
	{
		ToDelphi();
		Autowin("WorldSparta");
		// Artemis (Ephesos): her heavy, damped body keeps her chase force from flinging her out of her arena as she
		// roams (within 7 of her place); her vine cages snap shut on the mobsters they are put under.
		Autowin("WorldEphesos");
		GameRun.Do("type iddqd");
		ToArena();
		Artemis artemis = (Artemis)Object.FindObjectOfType<Boss>();
		Vector3 home = artemis.transform.position;
		Teleport(GameObject.Find("BossTrigger").transform.position);
		float far = 0f;
		for (int i = 0; i < 60; i++)
		{
			GameRun.Do("frames 10");
			far = Mathf.Max(far, Vector3.Distance(home, artemis.transform.position));
		}
		Assert.InRange(far, 1f, 9f);
		Mob mob = GameRun.Game.GetMob();
		mob.SpawnAndAddUnit(UnitTypes.Fighter, false);
		mob.SpawnAndAddUnit(UnitTypes.Fighter, false);
		GameRun.Do("frames 2");
		int from = GameRun.Log.ToString().Length;
		artemis.AttackTarget();
		GameRun.Do("frames 10");
		Assert.Contains("Audio: Hazards/sfx_hazard_beartrap", GameRun.Log.ToString().Substring(from));

		// Hermes (Atlantis) is his own quest; his mirror images do not count as him.
		Autowin("WorldAtlantis");
		ToArena();
		Hermes hermes = Object.FindObjectOfType<Hermes>();
		Assert.Equal(UnitTypes.Hermes, hermes.unitClass);
		Assert.Contains("Defeat Hermes 0%", GameHost.Labels());

		hermes.SpecialAttack(0);
		GameRun.Do("frames 2");
		HermesMirrorImage image = Object.FindObjectOfType<HermesMirrorImage>();
		image.AutoDeath();
		GameRun.Do("frames 120");
		Assert.Equal("WorldAtlantis", Application.loadedLevelName);
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("Defeat Hermes"));
	}

	[Fact]
	public void J28_VictoryLoadsTheNextWorldWithTheMobAndAfterTheLastWorldTheMenu()
	{
		GameRun.Start();
		GameRun.Do("click ButtonNewGame", "frames 90", "click ButtonStart", "frames 30");
		Mob mob = GameRun.Game.GetMob();
		mob.SpawnAndAddUnit(UnitTypes.Fighter, false);
		UnitTypes leaderClass = Leader.unit.unitClass;
		int leaderIndex = Leader.unit.prefabIndex;
		GameRun.Do("type autowin");
		Assert.Equal("[ActionPhase, Loading, FadeOut]", GameRun.States);
		Until(() => GameRun.States == "[ActionPhase]" && Application.loadedLevelName == "WorldDelphi", 600);
		Assert.Equal(1, GameRun.Game.GetCurrentWorldIndex());
		Assert.NotSame(mob, GameRun.Game.GetMob());
		Assert.Single(Object.FindObjectsOfType<Mob>());
		// Carried over.
		Assert.Contains(GameRun.Game.GetMob().GetAllActors(), a => a.unit.unitClass == UnitTypes.Fighter);
		Assert.Equal(leaderClass, Leader.unit.unitClass);
		Assert.Equal(leaderIndex, Leader.unit.prefabIndex);
		Assert.NotNull(Singleton<WorldGenerator>.Instance);

		// Past the last world (Atlantis) the game goes back to the main menu.
		GameRun.Game.currentWorldIndex = 4;
		GameRun.Do("type autowin");
		Until(() => GameRun.States == "[Initial]", 600);
		Assert.NotNull(Object.FindObjectOfType<GUIWindowMainMenu>());
		Assert.Null(Object.FindObjectOfType<PlayerManager>());
		Assert.Empty(Object.FindObjectsOfType<Mob>());
		Assert.Empty(Object.FindObjectsOfType<TargetController>());
		Assert.Equal(0, GameRun.Game.GetCurrentWorldIndex());
	}

	[Fact]
	public void J29_LosingTheMobShowsTheFailureWindowAndRetryRestartsTheFirstWorld()
	{
		ToDelphi();
		GameRun.Do("type autodie");
		Until(() => GameRun.States == "[ActionPhase, Defeat]" && Object.FindObjectOfType<GUIWindowFailure>() != null, 120);
		Assert.False(GameRun.Game.GetPlayerManager().GetVictoryState());
		Assert.Equal(0f, Time.timeScale);
		string save = GameRun.SaveFile;
		File.Delete(save);

		GameRun.Do("click ButtonRetry");
		Until(() => GameRun.States == "[ActionPhase]" && Application.loadedLevelName == "SandboxTeaser" && GameObject.FindGameObjectWithTag("Loading") == null, 300);
		Assert.Equal(0, GameRun.Game.GetCurrentWorldIndex());
		Assert.Equal(0, GameRun.Game.GetCurrentLevelIndex());
		Assert.False(Leader.unit.isDestroyed());
		Assert.True(File.Exists(save));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J30_QuickRestartRestartsTheFirstWorldAndRewritesTheSave()
	{
		ToDelphi();
		string save = GameRun.SaveFile;
		File.Delete(save);
		GameRun.Do("press QuickRestart");
		Until(() => GameRun.States == "[ActionPhase]" && Application.loadedLevelName == "SandboxTeaser" && GameObject.FindGameObjectWithTag("Loading") == null, 300);
		Assert.Equal(0, GameRun.Game.GetCurrentWorldIndex());
		Assert.True(File.Exists(save));
		Assert.Equal(1, GameRun.Game.GetMobCount());
	}

	// QuestManager: an enemy spawned during a quest (Pandora's, as Prop does) raises the target and keeps the count;
	// in the tutorial the next quest follows a completed one; quests that count nothing ignore a raise; Reset drops all.
	[Fact]
	public void QuestRules_SpawnedEnemiesRaiseTheTargetAndTheTutorialMovesOn()
	{
		GameRun.Start();
		GameRun.Do("click ButtonNewGame", "frames 90", "click ButtonStart", "frames 100");
		QuestManager quests = Singleton<QuestManager>.Instance;
		Assert.Contains("Defeat 1 enemy 0/1", GameHost.Labels());
		Enemy soldier = Object.FindObjectOfType<Enemy>();
		Object.Instantiate(GamePrefabs.units[UnitTypes.Soldier], new Vector3(50f, 0f, 10f), Quaternion.identity);
		quests.IncreaseCurrentQuestEnemyCount(1);
		Assert.Equal("Defeat 2 enemies 0/2", quests.GetCurrentQuestProgress());
		soldier.AutoDeath();
		Assert.Equal("Defeat 2 enemies 1/2", quests.GetCurrentQuestProgress());
		Object.Instantiate(GamePrefabs.units[UnitTypes.Soldier], new Vector3(50f, 0f, -10f), Quaternion.identity);
		quests.IncreaseCurrentQuestEnemyCount(1);
		Assert.Equal("Defeat 3 enemies 1/3", quests.GetCurrentQuestProgress());
		foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>().Where(e => e.gameObject != soldier.gameObject))
		{
			enemy.AutoDeath();
		}
		// Done: the tutorial's next quest shows, which enemy counts leave alone.
		GameRun.Do("frames 2");
		Assert.Contains(new CompleteTutorial().GetDescription(), GameHost.Labels());
		string progress = quests.GetCurrentQuestProgress();
		quests.IncreaseCurrentQuestEnemyCount(5);
		Assert.Equal(progress, quests.GetCurrentQuestProgress());
		quests.Reset();
		Assert.Equal(string.Empty, quests.GetCurrentQuestProgress());
	}

	// MarketManager: a hero that a market sells is never a prize, and every other hero is one.
	[Fact]
	public void MarketRules_ASoldHeroIsNeverAPrize()
	{
		GameRun.Start();
		MarketManager markets = Singleton<MarketManager>.Instance;
		for (UnitTypes hero = UnitTypes.HeroAnaximandros; hero < UnitTypes.HeroUnitCount; hero++)
		{
			Assert.Equal(markets.IsHeroSold(hero), markets.GetHeroPrizeLevel(hero) == HeroPrizeLevel.None);
		}
	}
}
