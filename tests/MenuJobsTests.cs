/*
 * Tests for the menus and the pause window. Each test boots the game through GameRun, which clears
 * the run's temp folder first, and drives it with GameHost command lines such as "click", "press",
 * "key", "frames" and "quit". It then checks the state stack string, the loaded level, the live
 * windows, the menu labels and the prefs and save files written in that folder. Tests that span
 * two runs read those files before restarting and write them back in the beforeBoot callback,
 * because Start deletes the folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Boot, sandbox, new game, intro, continue, erase, key config, help, quit; the pause window's config and restart.</summary>
public class MenuJobsTests
{
	/// <summary>
	/// Boots without sandbox so the main menu comes up, picks New Game and runs 90 frames; J3 shows
	/// that by then the teaser is loaded and the intro is open.
	/// </summary>
	static void NewGame()
	{
		GameRun.Start();
		GameRun.Do("click ButtonNewGame", "frames 90");
	}

	/// <summary>
	/// The JSON file GameRun.Start pointed PlayerPrefs at. Tests match substrings such as
	/// "\"WorldIndexKey\":0,\"GameStartedKey\":1", so they rely on the file's key order and compact
	/// layout.
	/// </summary>
	static string Prefs
	{
		get { return File.ReadAllText(Path.Combine(GameRun.Folder, "PlayerPrefs.json")); }
	}

	/// <summary>
	/// Throws if the game has not written its save file yet in this run's folder.
	/// </summary>
	static string Save
	{
		get { return File.ReadAllText(GameRun.SaveFile); }
	}

	/// <summary>
	/// Exact name match over every Transform; First throws when none has the name, and with
	/// duplicates the pick follows FindObjectsOfType's order.
	/// </summary>
	static GameObject Find(string name)
	{
		return Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;
	}

	[Fact]
	public void J1_BootOpensTheMainMenuWithoutContinue()
	{
		// A fresh folder holds no prefs, so no game has started and the menu offers New Game but
		// not Continue.
		GameRun.Start();
		Assert.Equal("[Initial]", GameRun.States);
		Assert.Single(Object.FindObjectsOfType<GUIWindowMainMenu>());
		Assert.Contains("NewGame", GameHost.Labels());
		Assert.DoesNotContain("Continue", GameHost.Labels());
		Assert.Equal("ButtonNewGame", UICamera.selectedObject.name);
	}

	[Fact]
	public void J2_SandboxStartsTheTeaserWithoutTheMenu()
	{
		GameRun.Start(true);
		GameRun.Do("frames 90");
		Assert.Equal("[ActionPhase, Intro]", GameRun.States);
		Assert.Equal("SandboxTeaser", Application.loadedLevelName);
		Assert.Empty(Object.FindObjectsOfType<GUIWindowMainMenu>());
		Assert.Single(Object.FindObjectsOfType<GUIWindowIntro>());
	}

	[Fact]
	public void J3_NewGameLoadsTheTeaserBuildsThePlayerAndOpensTheIntro()
	{
		NewGame();
		Assert.Equal("[ActionPhase, Intro]", GameRun.States);
		Assert.Equal("SandboxTeaser", Application.loadedLevelName);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameRun.Game.HasGameStarted());
		Assert.Single(Object.FindObjectsOfType<Mob>());
		Assert.Single(Object.FindObjectsOfType<PlayerManager>());
		Assert.Single(Object.FindObjectsOfType<CameraController>());
		Assert.Single(Object.FindObjectsOfType<GUIWindowIntro>());
		Assert.Empty(Object.FindObjectsOfType<GUIWindowMainMenu>());
		Assert.Null(GameObject.FindGameObjectWithTag("Loading"));
	}

	[Fact]
	public void J4_ClosingTheIntroStartsPlay()
	{
		NewGame();
		Vector3 start = GameRun.Game.GetTargetController().transform.position;
		GameRun.Do("click ButtonStart", "frames 10");
		Assert.Equal("[ActionPhase]", GameRun.States);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Object.FindObjectsOfType<GUIWindowIntro>());
		Assert.True(GameRun.Game.GetPlayerManager().GetGUIManager().IsGUIShown());
		Assert.Equal(Constants.MUSIC_VOLUME, GameRun.Music.volume);
		GameRun.Do("hold HorizontalLeader 1 10");
		Assert.True(GameRun.Game.GetTargetController().transform.position.x > start.x + 0.5f);
	}

	// J9 writes what J5 reads: the mob goes through SaveMobInfo / LevelSerializer and back through LoadMobInfo.
	[Fact]
	public void J9_QuitKeepsProgress_J5_ContinueRebuildsTheMobInTheSavedWorld()
	{
		NewGame();
		GameRun.Do("click ButtonStart", "frames 5");
		Mob mob = GameRun.Game.GetMob();
		mob.SpawnAndAddUnit(UnitTypes.Citizen, false);
		mob.SpawnAndAddUnit(UnitTypes.Citizen, false);
		int leaderPrefab = GameRun.Game.GetTargetController().GetComponent<Unit>().prefabIndex;
		GameRun.Do("frames 2", "quit");
		Assert.Contains("\"WorldIndexKey\":0,\"GameStartedKey\":1", Prefs);
		// Split on a string found n times gives n+1 pieces. Here 3 pieces means 2 "unitClass"
		// entries, one per added citizen.
		Assert.Equal(2, Save.Split("\"unitClass\"").Length - 1);

		// The next start reads the progress back: world 1 saved, the menu offers Continue.
		string save = Save;
		// The content is captured before Start wipes the folder. WorldIndexKey is raised from 0 to
		// 1 so Continue loads the next world, which is asserted to be WorldDelphi.
		string prefs = Prefs.Replace("\"WorldIndexKey\":0", "\"WorldIndexKey\":1");
		// beforeBoot runs after the folder is recreated and the file paths are set, but before
		// Boot reads them.
		GameRun.Start(false, () =>
		{
			File.WriteAllText(GameRun.SaveFile, save);
			File.WriteAllText(PlayerPrefs.filePath, prefs);
		});
		Assert.Contains("Continue", GameHost.Labels());
		GameRun.Do("click ButtonContinue", "frames 90");
		Assert.Equal("[ActionPhase]", GameRun.States);
		Assert.Equal("WorldDelphi", Application.loadedLevelName);
		mob = GameRun.Game.GetMob();
		// Three is the leader plus the two saved citizens.
		Assert.Equal(3, mob.GetMobCount());
		Assert.Equal(2, mob.GetUnitTypeCount(UnitTypes.Citizen));
		Assert.Equal(leaderPrefab, GameRun.Game.GetTargetController().GetComponent<Unit>().prefabIndex);
		Assert.True(GameRun.Game.GetPlayerManager().GetGUIManager().IsGUIShown());

		// Back to the menu and Continue again: the mob was saved on the way out.
		mob.SpawnAndAddUnit(UnitTypes.Citizen, false);
		// Leaving through the pause window's main-menu button saves the mob. Continue then
		// rebuilds it with the citizen just added: 3 becomes 4.
		GameRun.Do("press Pause", "frames 15", "click ButtonMainMenu", "frames 30", "click ButtonContinue", "frames 90");
		Assert.Equal(4, GameRun.Game.GetMob().GetMobCount());
		Assert.Equal(3, GameRun.Game.GetMob().GetUnitTypeCount(UnitTypes.Citizen));
		Assert.True(GameRun.Game.GetPlayerManager().GetGUIManager().IsGUIShown());
		// GameRun.Log collects everything the game printed during this run.
		Assert.DoesNotContain("Exception", GameRun.Log.ToString());
	}

	[Fact]
	public void J6_EraseProgressResetsThePrefsAndHidesContinue()
	{
		GameRun.Start(false, () =>
		{
			// PlayerPrefs already points into the fresh folder here, and Save writes the file
			// before Boot reads it. Because a game has started, the menu selects Continue first.
			PlayerPrefs.SetInt("WorldIndexKey", 2);
			PlayerPrefs.SetInt("GameStartedKey", 1);
			PlayerPrefs.Save();
		});
		Assert.Equal("ButtonContinue", UICamera.selectedObject.name);
		GameRun.Do("click ButtonErase");
		// Erase writes both keys back as 0 in the file, not only in memory.
		Assert.Contains("\"WorldIndexKey\":0,\"GameStartedKey\":0", Prefs);
		Assert.False(GameRun.Game.HasGameStarted());
		Assert.Equal(0, GameRun.Game.GetCurrentWorldIndex());
		Assert.DoesNotContain("Continue", GameHost.Labels());
		Assert.Equal("ButtonNewGame", UICamera.selectedObject.name);
		GameRun.Do("click ButtonQuit");
		// In the tests, quitting only sets this flag; the process keeps running.
		Assert.True(EngineLoop.quitRequested);
	}

	[Fact]
	public void J7_ConfigWindowRebindsKeysAndPauseClosesIt()
	{
		GameRun.Start();
		GameObject menu = Object.FindObjectsOfType<GUIWindowMainMenu>().Single().gameObject;
		GameRun.Do("click ButtonConfig");
		Assert.Single(Object.FindObjectsOfType<WindowConfig>());
		Assert.False(menu.activeSelf);
		UILabel leaderUp = Find("KeyInput").GetComponent<ButtonInput>().label;
		// The first key cell shows the default binding W.
		Assert.Equal("W", leaderUp.text);

		GameRun.Do("click KeyInput");
		// Clicking a cell starts a key scan, shown as "...".
		Assert.Equal("...", leaderUp.text);
		GameRun.Do("key K", "frames 2");
		Assert.Equal("K", leaderUp.text);

		// The key's release gives the UI its keys back, so the same cell rebinds again.
		GameRun.Do("frames 2", "click KeyInput", "key J", "frames 2");
		Assert.Equal("J", leaderUp.text);
		Assert.True(Object.FindObjectOfType<UICamera>().useKeyboard);

		// Escape (a Pause key) during a scan cancels it and leaves the window open; then Pause closes it.
		GameRun.Do("click KeyInputAlt", "key Escape", "frames 2");
		// The cancelled scan leaves the alt cell showing "None", with the window still open.
		Assert.Equal("None", Find("KeyInputAlt").GetComponent<ButtonInput>().label.text);
		Assert.Single(Object.FindObjectsOfType<WindowConfig>());
		GameRun.Do("press Pause");
		Assert.Empty(Object.FindObjectsOfType<WindowConfig>());
		Assert.True(menu.activeSelf);

		// The new key is kept in the prefs the game saves on quitting, and holds in the next run.
		GameRun.Do("quit");
		string prefs = Prefs;
		GameRun.Start(false, () => File.WriteAllText(PlayerPrefs.filePath, prefs));
		GameRun.Do("click ButtonConfig");
		Assert.Equal("J", Find("KeyInput").GetComponent<ButtonInput>().label.text);
	}

	[Fact]
	public void J8_HelpWindowShowsAndClosesByButtonOrPause()
	{
		GameRun.Start();
		GameObject menu = Object.FindObjectsOfType<GUIWindowMainMenu>().Single().gameObject;
		GameRun.Do("click ButtonHelp");
		Assert.Single(Object.FindObjectsOfType<GUIWindowHelp>());
		Assert.False(menu.activeSelf);
		GameRun.Do("click ButtonClose");
		Assert.Empty(Object.FindObjectsOfType<GUIWindowHelp>());
		Assert.True(menu.activeSelf);
		// Pause closes help the same way the Close button does, and the state stays Initial.
		GameRun.Do("click ButtonHelp", "press Pause");
		Assert.Empty(Object.FindObjectsOfType<GUIWindowHelp>());
		Assert.True(menu.activeSelf);
		Assert.Equal("[Initial]", GameRun.States);
	}

	// J7 from the pause window: the config window hides it, and Pause closes the config window only.
	[Fact]
	public void J7_ThePauseWindowsConfigHidesItAndPauseClosesOnlyTheConfig()
	{
		NewGame();
		// The frames let the pause window open before its Config button is clicked.
		GameRun.Do("click ButtonStart", "frames 5", "press Pause", "frames 15");
		GameObject pause = Object.FindObjectsOfType<GUIWindowPause>().Single().gameObject;
		GameRun.Do("click ButtonConfig");
		Assert.False(pause.activeSelf);
		Assert.Single(Object.FindObjectsOfType<WindowConfig>());
		// The game stays paused.
		GameRun.Do("press Pause", "frames 2");
		Assert.Empty(Object.FindObjectsOfType<WindowConfig>());
		Assert.True(pause.activeSelf);
		Assert.Equal("[ActionPhase, Pause]", GameRun.States);
	}
}
