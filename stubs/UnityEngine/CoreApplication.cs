// Stand-in for the Unity engine (UnityEngine.Time, Application and scene loading), written from this game's calls.

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Real;
		internal static float s_Delta, s_Unscaled;
		internal static bool s_InFixed;

		public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
		public static float unscaledDeltaTime => s_Unscaled;
		public static float time => (float)s_Time;
		public static float realtimeSinceStartup => (float)s_Real;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			s_Time = s_Real = 0;
			s_Delta = s_Unscaled = 0f;
			s_InFixed = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	public static class Application
	{
		internal static string s_LevelName = "";

		public static string loadedLevelName => s_LevelName;
		/// <summary>
		/// Only stored here and read by nothing; in Unity it sets the priority of background
		/// loading.
		/// </summary>
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		// Inside a frame a load happens after LateUpdate; outside one (host start-up) at once.
		public static void LoadLevel(string name) => Queue(name, false, null);
		public static void LoadLevelAdditive(string name) => Queue(name, true, null);
		public static AsyncOperation LoadLevelAsync(string name) => Queue(name, false, new AsyncOperation());

		static AsyncOperation Queue(string name, bool additive, AsyncOperation op)
		{
			if (!EngineLoop.s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				if (op != null)
				{
					op.m_Done = true;
				}
				return op;
			}
			EngineLoop.s_Loads.Add((name, additive, op));
			if (op == null && !EngineLoop.s_InFrame)
			{
				ProcessLoads(false);
			}
			return op;
		}

		// Async loads are built at the start of the next frame, others at once (or after LateUpdate).
		internal static void ProcessLoads(bool async)
		{
			// At most ten queued loads are built per call here; any more stay queued for a later
			// call.
			for (int guard = 0; guard < 10; guard++)
			{
				int i = EngineLoop.s_Loads.FindIndex(l => (l.op != null) == async);
				if (i < 0)
				{
					return;
				}
				var load = EngineLoop.s_Loads[i];
				EngineLoop.s_Loads.RemoveAt(i);
				if (!load.additive)
				{
					EngineLoop.UnloadScene();
					s_LevelName = load.name;
				}
				try
				{
					EngineLoop.s_Scenes[load.name]();
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
				if (load.op != null)
				{
					load.op.m_Done = true;
				}
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in EngineLoop.s_Behaviours.ToArray())
			{
				if (!b.m_Destroyed && b.m_Awoken)
				{
					Messages.Call(b, Messages.Find(b.GetType(), "OnApplicationQuit"), null);
				}
			}
			EngineLoop.quitRequested = true;
		}
	}
}
