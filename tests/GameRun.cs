using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Starts the game as the host does, with its save and settings files in a fresh folder, and records what it prints.</summary>
public static class GameRun
{
	public static StringWriter Log;
	public static string Folder;

	public static void Start(bool sandbox = false, Action beforeBoot = null)
	{
		Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		if (Directory.Exists(Folder))
		{
			Directory.Delete(Folder, true);
		}
		Directory.CreateDirectory(Folder);
		PlayerPrefs.filePath = Path.Combine(Folder, "PlayerPrefs.json");
		LevelSerializer.folder = Folder;
		cInput.ResetInputs();
		Log = new StringWriter();
		Console.SetOut(Log);
		GameHost.Out = Log;
		Scenes.startSandbox = sandbox;
		if (beforeBoot != null)
		{
			beforeBoot();
		}
		GameHost.Boot();
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			GameHost.Execute(line);
		}
	}

	/// <summary>The path of the save file GameManager writes (its SAVE_GAME_FILE) in the run's folder.</summary>
	public static string SaveFile
	{
		get { return Path.Combine(Folder, (string)typeof(GameManager).GetField("SAVE_GAME_FILE", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue()); }
	}

	public static GameManager Game
	{
		get { return Singleton<GameManager>.Instance; }
	}

	/// <summary>The SoundManager's music source, the first AudioSource on it.</summary>
	public static AudioSource Music
	{
		get { return SoundManager.Instance.GetComponent<AudioSource>(); }
	}

	public static string States
	{
		get { return "[" + string.Join(", ", GameHost.StateNames()) + "]"; }
	}
}
