using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Pause, back to the menu, mob meter, fullscreen, cheats, tutorial, world generation, minimap, music.</summary>
public class MiscJobsTests
{
	// New game, intro closed: the leader stands at the start of the teaser, in the action phase.
	static void Play()
	{
		GameRun.Start();
		GameRun.Do("click ButtonNewGame", "frames 90", "click ButtonStart", "frames 10");
	}

	static GUIManager Gui
	{
		get { return GameRun.Game.GetPlayerManager().GetGUIManager(); }
	}

	static int Count(string name)
	{
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	[Fact]
	public void J31_PauseFreezesTimeAndTonesMusicDownResumePopsIt()
	{
		// Pause is taken only in the action phase: not over the intro.
		GameRun.Start();
		GameRun.Do("click ButtonNewGame", "frames 90", "press Pause", "frames 15");
		Assert.Equal("[ActionPhase, Intro]", GameRun.States);
		GameRun.Do("click ButtonStart", "frames 10");
		GameRun.Do("press Pause", "frames 15");
		Assert.Equal("[ActionPhase, Pause]", GameRun.States);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Constants.TONED_DOWN_MUSIC_VOLUME, GameRun.Music.volume);
		Assert.Contains("Resume", GameHost.Labels());

		GameRun.Do("click ButtonResume", "frames 15");
		Assert.Equal("[ActionPhase]", GameRun.States);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Constants.MUSIC_VOLUME, GameRun.Music.volume);
		Assert.True(Gui.IsGUIShown());
		Assert.Empty(Object.FindObjectsOfType<GUIWindowPause>());
	}

	[Fact]
	public void J32_PauseWindowMainMenuClearsTheWorld()
	{
		Play();
		GameRun.Do("press Pause", "frames 15", "click ButtonMainMenu", "frames 30");
		Assert.Equal("[Initial]", GameRun.States);
		Assert.Single(Object.FindObjectsOfType<GUIWindowMainMenu>());
		Assert.Empty(Object.FindObjectsOfType<Mob>());
		Assert.Empty(Object.FindObjectsOfType<PlayerManager>());
		Assert.Empty(Object.FindObjectsOfType<CameraController>());
		Assert.Equal("Music/BGM_Apollo_Gordon01", GameRun.Music.clip.name);
		Assert.False(GameRun.Music.isPlaying);
	}

	// New game, then the "autowin" cheat: victory, and world 1 (Delphi) is loaded and generated.
	static void PlayWorldOne()
	{
		Play();
		GameRun.Do("type autowin", "frames 330");
		Assert.Equal("WorldDelphi", Application.loadedLevelName);
		Assert.Equal("[ActionPhase]", GameRun.States);
	}

	[Fact]
	public void J33_MobMeterFallsInWorldOneNegativeAreaStartsDeathModeKillsRaiseIt()
	{
		PlayWorldOne();
		float before = Gui.GetMobMeterValue();
		GameRun.Do("frames 30");
		Assert.True(Gui.GetMobMeterValue() < before);

		// Three "-" cheats: below the negative area; the vignette fades in and, the mob being the leader
		// and a hero (no more than heroes + 1), death mode pushes it past its target.
		Mob mob = GameRun.Game.GetMob();
		foreach (GameObject pedestrian in GameObject.FindGameObjectsWithTag("Pedestrian"))
		{
			Object.Destroy(pedestrian);
		}
		mob.KillSomeMobsters(mob.GetAllActors().Length);
		mob.SpawnAndAddUnit(UnitTypes.HeroAchilles, false);
		GameRun.Do("type -", "type -", "type -", "frames 120");
		Assert.Contains("Depressing Mob", GameHost.Labels());
		Vignetting vignette = Camera.main.GetComponent<Vignetting>();
		Assert.NotNull(vignette);
		Assert.True(vignette.intensity > 5f);

		// Kills count fifteen times in the negative area: back to neutral, the vignette goes.
		GameRun.Do("type idkfa", "frames 5");
		Assert.True(Gui.GetMobMeterValue() > 0.25f);
		Assert.Contains("Cool Mob", GameHost.Labels());
		Assert.Null(Camera.main.GetComponent<Vignetting>());
		Assert.Equal("[ActionPhase]", GameRun.States);
	}

	[Fact]
	public void J34_FullScreenTogglesTheItemHints()
	{
		// At the menu there is no HUD for the hints: the toggles change the screen only.
		GameRun.Start();
		GameRun.Do("frames 2", "key F11", "frames 2");
		Assert.False(Screen.fullScreen);
		GameRun.Do("key F11", "frames 2");
		Assert.DoesNotContain("Exception", GameRun.Log.ToString());

		// GameManager.Awake asks for a full screen: the first game shows the hints, the toggle hides them.
		GameRun.Do("click ButtonNewGame", "frames 90", "click ButtonStart", "frames 10");
		PlayerGUI hud = Gui.GetPlayerGUIInstance();
		Assert.True(Screen.fullScreen);
		Assert.True(hud.itemHintFondo.activeSelf);
		Assert.All(hud.itemHint, hint => Assert.True(hint.activeSelf));
		GameRun.Do("key F11", "frames 2");
		Assert.False(Screen.fullScreen);
		Assert.False(hud.itemHintFondo.activeSelf);
		Assert.All(hud.itemHint, hint => Assert.False(hint.activeSelf));

		// Shown again, then a new game from the menu: its new HUD shows them too.
		GameRun.Do("key F11", "frames 2", "press Pause", "frames 15", "click ButtonMainMenu", "frames 30");
		GameRun.Do("click ButtonNewGame", "frames 90", "click ButtonStart", "frames 10");
		Assert.True(Gui.GetPlayerGUIInstance().itemHintFondo.activeSelf);
	}

	[Fact]
	public void J35_CheatCodesShowTheirNoticeAndTakeEffect()
	{
		Play();
		Mob mob = GameRun.Game.GetMob();
		GameRun.Do("type iddqd");
		Assert.Contains("CHEAT ENABLED: IMMORTAL PHILOSOPHER", GameHost.Labels());
		Assert.Equal(100000000f, mob.GetChaseeActor().unit.currentHealth);

		float meter = Gui.GetMobMeterValue();
		GameRun.Do("type +");
		Assert.Equal(meter + 0.1f, Gui.GetMobMeterValue(), 3);

		GameRun.Do("type mute");
		Assert.False(GameRun.Music.isPlaying);
		int muted = GameRun.Log.ToString().Length;

		// The leader alone kills nobody.
		GameRun.Do("type idkfa");
		Assert.Contains("CHEAT ENABLED: YOU NEED AT LEAST ONE OTHER MOBSTER", GameHost.Labels());
		Assert.Contains(Object.FindObjectsOfType<Enemy>(), e => !e.isDestroyed());

		// The teaser's two pedestrians are brought to the leader and join the mob.
		GameRun.Do("type attractall", "frames 30");
		Assert.Contains("CHEAT ENABLED: ATTRACT ALL PEDESTRIANS", GameHost.Labels());
		Assert.Equal(3, mob.GetMobCount());

		GameRun.Do("type idkfa", "frames 5");
		Assert.DoesNotContain(Object.FindObjectsOfType<Enemy>(), e => !e.isDestroyed());
		Assert.Contains(new CompleteTutorial().GetDescription(), GameHost.Labels());
		// Muted, the AudioSources play nothing.
		Assert.DoesNotContain("Audio:", GameRun.Log.ToString().Substring(muted));

		// The notices go after two seconds.
		GameRun.Do("frames 70");
		Assert.DoesNotContain(GameHost.Labels(), l => l.StartsWith("CHEAT ENABLED"));

		// A code with a p in it is typed, not taken for Pause.
		GameRun.Do("type speedup");
		Assert.Equal("[ActionPhase]", GameRun.States);
		Assert.Equal(3f, Time.timeScale);
	}

	// Walks the leader east until done, a few frames at a time (at most 200).
	static void Walk(System.Func<bool> done)
	{
		for (int i = 0; i < 40 && !done(); i++)
		{
			GameRun.Do("hold HorizontalLeader 1 4");
		}
		Assert.True(done());
	}

	[Fact]
	public void J36_TutorialAreasOnTheWayToTheLevel()
	{
		Play();
		Assert.Equal("Music/BGM_Apollo_Gordon01", GameRun.Music.clip.name);
		Assert.True(GameRun.Music.isPlaying);
		Assert.Equal(new Vector3(36f, 40f, 0f), GameRun.Game.GetCameraController().myMinimapCamera.transform.position);
		Assert.Contains("Tutorial 0 - 1", GameHost.Labels());
		Vector3 camera = Camera.main.transform.position;
		// The first area: the signpost arrow shows and a rock falls on the mob; the meter rests.
		Walk(() => GameObject.Find("TutorialArrow(Clone)") != null);
		Assert.Equal(MobMeterState.Paused, Gui.GetCurrentMobMeterState());
		TutorialRock rock = Object.FindObjectOfType<TutorialRock>();
		float height = rock.transform.position.y;
		GameRun.Do("frames 3");
		Assert.True(rock.transform.position.y < height);
		// The next: an arrow over the chasee and slow motion, which Defend ends.
		Walk(() => Time.timeScale == 0.5f);
		Assert.Equal(2, Count("TutorialArrow(Clone)"));
		GameRun.Do("press Defend", "frames 2");
		Assert.Equal(1f, Time.timeScale);
		// Then, with the philosopher on the way recruited, the leader's arrow; the camera nudge; the meter runs again.
		Walk(() => Camera.main.transform.position.y > camera.y + 2f);
		Assert.Equal(3, Count("TutorialArrow(Clone)"));
		Assert.Equal(MobMeterState.Normal, Gui.GetCurrentMobMeterState());
		Assert.Contains("Defeat 1 enemy 0/1", GameHost.Labels());
	}

	[Fact]
	public void J37_TheNextWorldIsGeneratedFromChunks()
	{
		PlayWorldOne();
		for (int i = 0; i < 5; i++)
		{
			Assert.NotNull(GameObject.Find("LevelHolder" + i));
		}
		// The first level is active: its chunks' buildings, props, enemies, hazards, foliage, people and hero.
		Assert.True(Object.FindObjectsOfType<Building>().Length > 3);
		Assert.True(Object.FindObjectsOfType<Prop>().Length > 3);
		Assert.True(Object.FindObjectsOfType<Enemy>().Length > 3);
		Assert.NotEmpty(Object.FindObjectsOfType<BearTrap>());
		Assert.True(Object.FindObjectsOfType<FoliageInstantiator>().Length > 3);
		Assert.True(GameObject.FindGameObjectsWithTag("Pedestrian").Length > 3);
		Assert.Contains(Object.FindObjectsOfType<Hero>(), h => h.unitClass != UnitTypes.Philosopher);
		// The first level's graph is scanned with its buildings as obstacles.
		Pathfinding.GridGraph graph = AstarPath.activeInstance.astarData.graphs.OfType<Pathfinding.GridGraph>().First();
		Assert.Contains(Enumerable.Range(0, graph.Width * graph.Depth), i => !graph.IsWalkable(i));
	}

	[Fact]
	public void J38_TheMinimapShowsTheLevelItsMarkersAndTexts()
	{
		PlayWorldOne();
		Assert.Equal(new Vector3(0f, 40f, 0f), GameRun.Game.GetCameraController().myMinimapCamera.transform.position);
		Assert.Equal(1, Count("minimap_unitLeader(Clone)"));
		Assert.True(Count("minimap_unitMobless(Clone)") > 3);
		Assert.Contains("Delphi 1 - 1", GameHost.Labels());
		Assert.Contains("Destroy the oracle's tent 0/6", GameHost.Labels());
		// The enemies the chunks place carry their marker; the game swaps a recruit's, gives a disbanded unit the
		// mobless one back and takes the dead one's: markers are on the Minimap layer it clears.
		Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.Equal(new[] { "minimap_enemy(Clone)" }, Markers(e)));
		Actor leader = GameRun.Game.GetMob().GetChaseeActor();
		RegularUnit recruit = Object.FindObjectsOfType<RegularUnit>().First(u => u.CompareTag("Pedestrian"));
		recruit.transform.position = leader.transform.position + new Vector3(0.3f, 0f, 0f);
		GameRun.Do("frames 5");
		Assert.Equal(new[] { "minimap_unitMob(Clone)" }, Markers(recruit));
		recruit.Disband();
		GameRun.Do("frames 2");
		Assert.Equal(new[] { "minimap_unitMobless(Clone)" }, Markers(recruit));
		recruit.AutoDeath();
		GameRun.Do("frames 2");
		Assert.Empty(Markers(recruit));

		// Through the opened exit, the minimap camera pans the whole way (36) to the next level.
		WorldJobsTests.KillEnemies();
		WorldJobsTests.DestroyQuestProps();
		GameRun.Do("frames 70");
		Transform camera = GameRun.Game.GetCameraController().myMinimapCamera.transform;
		LevelTrigger exit = WorldJobsTests.Holder(0).levelExit.GetComponent<LevelTrigger>();
		Vector3 dir = exit.GetComponent<MinimapTrigger>().direction;
		WorldJobsTests.Teleport(exit.transform.position - dir);
		for (int i = 0; i < 10; i++)
		{
			// The enemies of the level the exit wakes would stand in the way.
			WorldJobsTests.Walk(dir, 25);
			WorldJobsTests.KillEnemies();
		}
		Assert.Equal(1, GameRun.Game.GetCurrentLevelIndex());
		Assert.Equal(new Vector3(0f, 40f, 0f) + dir * 36f, camera.position);
	}

	static string[] Markers(Component unit)
	{
		return unit.GetComponentsInChildren<Transform>(true).Where(t => t.name.StartsWith("minimap_")).Select(t => t.name).ToArray();
	}

	[Fact]
	public void J39_TheTeasersMusicFadesOutAndTheNextWorldPlaysItsOwn()
	{
		Play();
		GameRun.Do("type autowin", "frames 30");
		Assert.True(GameRun.Music.isPlaying && GameRun.Music.volume < Constants.MUSIC_VOLUME);
		GameRun.Do("frames 60");
		Assert.False(GameRun.Music.isPlaying);
		GameRun.Do("frames 240");
		Assert.Equal("WorldDelphi", Application.loadedLevelName);
		Assert.True(GameRun.Music.isPlaying);
		Assert.Equal("Music/BGM_Apollo_Gordon01", GameRun.Music.clip.name);
		Assert.Equal(Constants.MUSIC_VOLUME, GameRun.Music.volume);
	}
}
