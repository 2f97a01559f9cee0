// Stand-in for the Unity engine (UnityEngine.Debug, Screen, Resources, LayerMask), written from this game's calls.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine("Log: " + (message ?? "Null"));
		public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + (message ?? "Null"));
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + (message ?? "Null"));

		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace?.Split('\n')[0].Trim() ?? "";
			Console.Out.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + (at.Length > 0 ? " (" + at + ")" : ""));
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;

		/// <summary>
		/// Width, height and fullScreen change at once here, while Unity applies a resolution
		/// change only when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			SetResolution(1280, 720, false);
			showCursor = true;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Returns an operation that is already done and unloads nothing.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_Done = true };
	}

	public struct LayerMask
	{
		// Unity's built-in layers, then this game's (Constants.LAYER_*) from 8 up.
		static readonly string[] s_Names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Minimap", "Ghost", "SharedGUI", "PrimaryGUI", "SecondaryGUI", "Puzzle", "Boss", "Mob",
			"Pedestrian", "Philosopher", "Ground", "Enemy", "Obstacles", "", "", "",
			"", "", "", "", "", "", "", ""
		};

		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Names, layerName);
	}
}
