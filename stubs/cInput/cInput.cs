// Stand-in for cInput (global static class: named, rebindable keys and axes), written from this game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

// It holds the inputs the game gives it (SetKey, SetAxis: the host's first scene does, as the game's set-up);
// slot numbers are those of GetText/ChangeKey (0 = name). A player's rebinding is kept in PlayerPrefs and,
// as with the real cInput, outlives the run once the prefs are saved: it wins over the key SetKey gives.
// A name the host sets on the engine's Input (Input.SetButton / Input.SetAxis) counts as well.
// While ChangeKey scans, the first key pressed on a later frame becomes the binding (Escape cancels) and
// all cInput buttons and axes read as released until the frame after.
public static class cInput
{
	class Entry
	{
		public string name;
		public KeyCode[] keys = new KeyCode[2];
	}

	static List<Entry> entries = new List<Entry>();
	static Dictionary<string, string[]> axes = new Dictionary<string, string[]>();
	static KeyCode[] allKeys;
	static int scanIndex = -1, scanSlot, scanFrame, lastTick = -1, consumedFrame = -1;

	// Unlike the real cInput's (back to the defaults), forgets every input and ends any scan: a fresh start
	// gives them again.
	public static void ResetInputs()
	{
		entries.Clear();
		axes.Clear();
		scanIndex = lastTick = consumedFrame = -1;
	}

	// Defines the input (again, when the name exists) with these keys, unless the player's own are saved.
	public static void SetKey(string name, KeyCode primary, KeyCode secondary = KeyCode.None)
	{
		Entry e = Find(name);
		if (e == null)
		{
			e = new Entry { name = name };
			entries.Add(e);
		}
		e.keys[0] = (KeyCode)PlayerPrefs.GetInt(Saved(name, 0), (int)primary);
		e.keys[1] = (KeyCode)PlayerPrefs.GetInt(Saved(name, 1), (int)secondary);
	}

	static string Saved(string name, int slot)
	{
		return "cInput " + name + " " + slot;
	}

	public static void SetAxis(string name, string negativeInput, string positiveInput)
	{
		axes[name] = new string[] { negativeInput, positiveInput };
	}

	public static int length
	{
		get { return entries.Count; }
	}

	public static bool scanning
	{
		get
		{
			Tick();
			return scanIndex >= 0;
		}
	}

	// Starts scanning for the key of slot `input` (1 = primary, 2 = alternate) of input `index`.
	public static void ChangeKey(int index, int input = 1)
	{
		if (index < 0 || index >= entries.Count)
		{
			return;
		}
		scanIndex = index;
		scanSlot = input == 2 ? 1 : 0;
		scanFrame = Time.frameCount;
	}

	// input 0 = the input's name, 1 = its primary key, 2 = its alternate key.
	public static string GetText(int index, int input)
	{
		Tick();
		if (index < 0 || index >= entries.Count)
		{
			return string.Empty;
		}
		Entry e = entries[index];
		if (input <= 0)
		{
			return e.name;
		}
		if (scanIndex == index && scanSlot == (input == 2 ? 1 : 0))
		{
			return "...";
		}
		return e.keys[input == 2 ? 1 : 0].ToString();
	}

	public static string GetText(string name, int input = 1)
	{
		return GetText(entries.IndexOf(Find(name)), input);
	}

	public static bool GetButton(string name)
	{
		return Read(name, 0);
	}

	public static bool GetButtonDown(string name)
	{
		return Read(name, 1);
	}

	public static bool GetButtonUp(string name)
	{
		return Read(name, 2);
	}

	// Digital: -1, 0 or 1 from the bound keys; else the value the host set on Input for this name.
	public static float GetAxis(string name)
	{
		if (Blocked())
		{
			return 0f;
		}
		float v = 0f;
		string[] pair;
		if (axes.TryGetValue(name, out pair))
		{
			if (Held(Find(pair[0]), 0))
			{
				v -= 1f;
			}
			if (Held(Find(pair[1]), 0))
			{
				v += 1f;
			}
		}
		return v != 0f ? v : Input.GetAxis(name);
	}

	static Entry Find(string name)
	{
		foreach (Entry e in entries)
		{
			if (e.name == name)
			{
				return e;
			}
		}
		return null;
	}

	// mode 0 = held, 1 = went down this frame, 2 = went up this frame.
	static bool Held(Entry e, int mode)
	{
		if (e == null)
		{
			return false;
		}
		foreach (KeyCode k in e.keys)
		{
			if (k != KeyCode.None && (mode == 0 ? Input.GetKey(k) : mode == 1 ? Input.GetKeyDown(k) : Input.GetKeyUp(k)))
			{
				return true;
			}
		}
		return false;
	}

	static bool Read(string name, int mode)
	{
		if (Blocked())
		{
			return false;
		}
		if (Held(Find(name), mode))
		{
			return true;
		}
		return mode == 0 ? Input.GetButton(name) : mode == 1 ? Input.GetButtonDown(name) : Input.GetButtonUp(name);
	}

	static bool Blocked()
	{
		Tick();
		return scanIndex >= 0 || consumedFrame == Time.frameCount;
	}

	// Scanning runs lazily, at most once a frame, from any cInput call (ButtonInput reads GetText every frame).
	static void Tick()
	{
		int frame = Time.frameCount;
		if (scanIndex < 0 || frame == scanFrame || frame == lastTick)
		{
			return;
		}
		lastTick = frame;
		if (!Input.anyKeyDown)
		{
			return;
		}
		if (allKeys == null)
		{
			allKeys = (KeyCode[])Enum.GetValues(typeof(KeyCode));
		}
		foreach (KeyCode k in allKeys)
		{
			if (k == KeyCode.None || (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) || !Input.GetKeyDown(k))
			{
				continue;
			}
			if (k != KeyCode.Escape)
			{
				entries[scanIndex].keys[scanSlot] = k;
				PlayerPrefs.SetInt(Saved(entries[scanIndex].name, scanSlot), (int)k);
			}
			scanIndex = -1;
			consumedFrame = frame;
			return;
		}
	}
}
