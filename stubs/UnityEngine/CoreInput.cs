// Stand-in for the Unity engine (UnityEngine.Input, scripted by the host, and PlayerPrefs kept in a JSON file), written from this game's calls.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Input
	{
		// Held now (set by the host), held this frame, held last frame.
		static readonly HashSet<string> s_Held = new HashSet<string>();
		static HashSet<string> s_Frame = new HashSet<string>(), s_Prev = new HashSet<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static Dictionary<string, float> s_FrameAxes = new Dictionary<string, float>();
		static Vector3 s_Mouse;

		static string Key(KeyCode k) => "key:" + k;
		static string Button(string b) => "button:" + b;

		public static bool GetKey(KeyCode key) => s_Frame.Contains(Key(key));
		public static bool GetKeyDown(KeyCode key) => Down(Key(key));
		public static bool GetKeyUp(KeyCode key) => Up(Key(key));
		public static bool GetButton(string buttonName) => s_Frame.Contains(Button(buttonName));
		public static bool GetButtonDown(string buttonName) => Down(Button(buttonName));
		public static bool GetButtonUp(string buttonName) => Up(Button(buttonName));
		public static float GetAxis(string axisName) => s_FrameAxes.TryGetValue(axisName, out float v) ? v : 0f;
		public static Vector3 mousePosition => s_Mouse;
		public static bool anyKeyDown
		{
			get
			{
				foreach (string k in s_Frame)
				{
					if (!s_Prev.Contains(k))
					{
						return true;
					}
				}
				return false;
			}
		}

		// Not Unity API: a key or button went up this frame (the engine's OnGUI KeyUp event).
		internal static bool anyKeyUp => !s_Frame.IsSupersetOf(s_Prev);
		static bool Down(string k) => s_Frame.Contains(k) && !s_Prev.Contains(k);
		static bool Up(string k) => !s_Frame.Contains(k) && s_Prev.Contains(k);

		public static void ResetInputAxes()
		{
			s_Frame.Clear();
			s_Prev.Clear();
			s_FrameAxes.Clear();
		}

		// Not Unity API: the host's input script sets these; they take effect at the next frame.
		public static void SetKey(KeyCode key, bool down) => Set(Key(key), down);
		public static void SetButton(string buttonName, bool down) => Set(Button(buttonName), down);
		public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
		public static void SetMousePosition(Vector3 position) => s_Mouse = position;

		static void Set(string k, bool down)
		{
			if (down)
			{
				s_Held.Add(k);
			}
			else
			{
				s_Held.Remove(k);
			}
		}

		// Not Unity API: called by EngineLoop.Frame; computes this frame's down/up edges.
		public static void NextFrame()
		{
			s_Prev = s_Frame;
			s_Frame = new HashSet<string>(s_Held);
			s_FrameAxes = new Dictionary<string, float>(s_Axes);
		}

		internal static void Reset()
		{
			s_Held.Clear();
			s_Axes.Clear();
			ResetInputAxes();
			s_Mouse = Vector3.zero;
		}
	}

	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
		}

		static Store s_Store;
		static string s_Path = "PlayerPrefs.json";

		// Not Unity API: where the prefs live (default in the working directory).
		public static string filePath { get { return s_Path; } set { s_Path = value; s_Store = null; } }

		static Store Data
		{
			get
			{
				if (s_Store == null)
				{
					try
					{
						s_Store = File.Exists(s_Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_Path)) : null;
					}
					catch (System.Exception e)
					{
						Debug.LogWarning("PlayerPrefs: cannot read " + s_Path + ": " + e.Message);
					}
					s_Store ??= new Store();
				}
				return s_Store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Data.ints[key] = value;
		public static void Save() => File.WriteAllText(s_Path, JsonSerializer.Serialize(Data));

		internal static void Reset() => s_Store = null;
	}
}
