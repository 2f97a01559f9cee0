// The engine's part of the start: registers the scenes, builds the first one, runs frames and plays input commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the game from a text script. Boot resets the engine loop, registers the scenes, loads the
/// first one and runs a frame. Run hands each script line to Execute until it returns false.
/// Execute turns commands into simulated input, frames, clicks and snapshots. Every press or hold
/// ends with a release and one more frame, so the game sees both the down and the up edge. Show
/// gathers the state stack, scene, time scale, mob, stats and visible label texts as text written
/// to Out.
/// </summary>
public static class GameHost
{
	/// <summary>
	/// Assigning another writer redirects both Show output and the host's own messages.
	/// </summary>
	public static TextWriter Out = Console.Out;

	/// <summary>Builds the first scene (after a full engine reset) and runs one frame so Start has run.</summary>
	public static void Boot()
	{
		// Invariant culture keeps float parsing and printing on '.' whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineLoop.Reset();
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
		EngineLoop.Frame();
	}

	public static void Run(TextReader script)
	{
		string line;
		// Ends at the end of the script, or as soon as Execute reports a quit.
		while ((line = script.ReadLine()) != null)
		{
			if (!Execute(line))
			{
				break;
			}
		}
	}

	public static void Frames(int count)
	{
		// Stops early once the game has asked to quit; a count of zero or less runs no frame.
		for (int i = 0; i < count && !EngineLoop.quitRequested; i++)
		{
			EngineLoop.Frame();
		}
	}

	/// <summary>Runs one script command; false once the game has quit.</summary>
	public static bool Execute(string line)
	{
		// For example, "  hold Horizontal -1 5" splits into hold, Horizontal, -1 and 5, whatever
		// the spacing.
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
		{
			return true;
		}
		switch (w[0])
		{
			case "frames":
				Frames(Int(w, 1, 1));
				break;
			case "press":
				// The button is down for one frame and up for the next, so a press costs two
				// frames.
				Input.SetButton(w[1], true);
				Frames(1);
				Input.SetButton(w[1], false);
				Frames(1);
				break;
			case "hold":
				// "hold Horizontal -1 5" sets the axis to -1 and the button down for 5 frames,
				// then releases both for one frame: 6 frames in all.
				float value = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 1f;
				Input.SetAxis(w[1], value);
				Input.SetButton(w[1], value != 0f);
				Frames(Int(w, 3, 1));
				Input.SetAxis(w[1], 0f);
				Input.SetButton(w[1], false);
				Frames(1);
				break;
			case "key":
				PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "type":
				// Everything after the word "type" is typed key by key, spaces included, at two
				// frames per character.
				foreach (char c in line.Trim().Substring(4).Trim())
				{
					PressKey(KeyFor(c));
				}
				break;
			case "mouse":
				Input.SetMousePosition(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0f));
				break;
			case "click":
				// The target name is the rest of the line, so names containing spaces still match.
				GameObject target = GameObject.Find(line.Trim().Substring(5).Trim());
				if (target == null)
				{
					Out.WriteLine("host: nothing named " + line.Trim().Substring(5).Trim());
				}
				else
				{
					target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
					Frames(1);
				}
				break;
			case "show":
				Out.Write(Show());
				break;
			case "quit":
				Application.Quit();
				// Quit ends the script at once, without waiting for a frame.
				return false;
			default:
				Out.WriteLine("host: unknown command " + w[0]);
				break;
		}
		return !EngineLoop.quitRequested;
	}

	/// <summary>The game's state stack, the time scale and the texts of the active labels.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("states: [" + string.Join(", ", StateNames()) + "]");
		sb.AppendLine("scene: " + Application.loadedLevelName);
		sb.AppendLine("timeScale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
		Mob mob = Singleton<GameManager>.Instance != null ? Singleton<GameManager>.Instance.GetMob() : null;
		if (mob != null && mob.GetChaseeActor() != null)
		{
			// A leader with no current state prints an empty state name instead of failing.
			sb.AppendLine("mob: " + mob.GetMobCount() + ", leader " + mob.GetChaseeActor().name + " at " + mob.GetLeaderPos() + " " + mob.GetChaseeActor().unit.GetCurrentState()?.GetType().Name + ", target " + mob.GetChaseePos() + ", separation " + mob.separation_Weight + ", targetWeight " + mob.targetWeight);
		}
		StatsManager stats = Singleton<StatsManager>.Instance;
		if (stats != null)
		{
			sb.AppendLine("stats: enemies " + stats.enemiesDefeatedCL + ", damage " + stats.totalDamageCL + ", props " + stats.propsDestroyedCL + ", buildings " + stats.buildingsDestroyedCL + ", mobsters dead " + stats.mobsterDeadCL + ", items used " + (stats.bombUseCL + stats.shieldUseCL + stats.healingUseCL + stats.phantomMobUseCL) + ", sold " + stats.unitsSoldCL);
		}
		foreach (string text in Labels())
		{
			sb.AppendLine("label: " + text);
		}
		return sb.ToString();
	}

	/// <summary>The game's state stack, bottom first.</summary>
	public static List<string> StateNames()
	{
		List<string> names = new List<string>();
		GameManager manager = Singleton<GameManager>.Instance;
		if (manager != null && manager.stateManager != null)
		{
			foreach (IGameState state in manager.stateManager.GetStateStack())
			{
				// Inserting at the front reverses the order GetStateStack enumerates in.
				names.Insert(0, state.GetType().Name);
			}
		}
		return names;
	}

	public static List<string> Labels()
	{
		List<string> texts = new List<string>();
		// Disabled or empty labels are skipped, and UILabel texts are listed before GUIText texts.
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			if (label.enabled && !string.IsNullOrEmpty(label.text))
			{
				texts.Add(label.text);
			}
		}
		foreach (GUIText label in UnityEngine.Object.FindObjectsOfType<GUIText>())
		{
			if (label.enabled && !string.IsNullOrEmpty(label.text))
			{
				texts.Add(label.text);
			}
		}
		return texts;
	}

	private static void PressKey(KeyCode key)
	{
		Input.SetKey(key, true);
		Frames(1);
		Input.SetKey(key, false);
		Frames(1);
	}

	private static KeyCode KeyFor(char c)
	{
		if (char.IsLetter(c))
		{
			// This relies on KeyCode.A to Z being consecutive: 'C' lowers to 'c', offset 2, giving
			// KeyCode.C.
			return KeyCode.A + (char.ToLowerInvariant(c) - 'a');
		}
		if (char.IsDigit(c))
		{
			return KeyCode.Alpha0 + (c - '0');
		}
		// Any other character, a space included, presses Space.
		return c == '+' ? KeyCode.KeypadPlus : c == '-' ? KeyCode.KeypadMinus : c == '*' ? KeyCode.KeypadMultiply : KeyCode.Space;
	}

	private static int Int(string[] w, int index, int fallback)
	{
		// A missing argument takes the fallback, so a bare "frames" runs one frame.
		return w.Length > index ? int.Parse(w[index], CultureInfo.InvariantCulture) : fallback;
	}
}
