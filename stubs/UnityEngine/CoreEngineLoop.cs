// Stand-in for the Unity engine (the player loop, object registry, destruction and message dispatch), written from this game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Not Unity API: drives frames for the host and the tests.
	public static class EngineLoop
	{
		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, double>> s_Doomed = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<Type, KeyValuePair<int, Object>> s_FindCache = new Dictionary<Type, KeyValuePair<int, Object>>();
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly List<(string name, bool additive, AsyncOperation op)> s_Loads = new List<(string, bool, AsyncOperation)>();
		static readonly Dictionary<Type, RequireComponent[]> s_Required = new Dictionary<Type, RequireComponent[]>();
		internal static int s_Version;
		internal static bool s_InPrefabs, s_InFrame;
		static double s_FixedAcc;

		public static float frameDuration = 1f / 30f;
		public static bool quitRequested;

		public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

		public static void BeginPrefabs() => s_InPrefabs = true;
		public static void EndPrefabs() => s_InPrefabs = false;

		public static IEnumerable<Component> AllComponents
		{
			get
			{
				for (int i = 0; i < s_Components.Count; i++)
				{
					if (!s_Components[i].m_Destroyed)
					{
						yield return s_Components[i];
					}
				}
			}
		}

		public static void Frame()
		{
			s_InFrame = true;
			try
			{
				Time.frameCount++;
				Input.NextFrame();
				// Time moves by the fixed frameDuration every frame, not by measured wall-clock
				// time as in Unity. The delta is therefore always frameDuration times
				// Time.timeScale, and the unscaled and real clocks also step by exactly
				// frameDuration.
				double dt = (double)frameDuration * Time.timeScale;
				Time.s_Unscaled = frameDuration;
				Time.s_Delta = (float)dt;
				Time.s_Time += dt;
				Time.s_Real += frameDuration;
				Application.ProcessLoads(true);
				RunStarts();
				s_FixedAcc += dt;
				float fdt = Time.fixedDeltaTime;
				for (int steps = 0; Time.timeScale > 0f && fdt > 0f && s_FixedAcc >= fdt - 1e-6; steps++)
				{
					// After ten fixed steps in one frame, the leftover accumulated time is
					// dropped. Unity bounds this catch-up through Time.maximumDeltaTime rather
					// than through a step count.
					if (steps == 10)
					{
						s_FixedAcc = 0;
						break;
					}
					s_FixedAcc -= fdt;
					Time.s_InFixed = true;
					CallAll(2);
					try
					{
						Physics.Simulate(fdt);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
					Time.s_InFixed = false;
				}
				RunStarts();
				CallAll(1);
				Coroutines.Resume(false);
				CallAll(3);
				// OnGUI once a frame: a KeyUp event on frames where a key or button was released, else Repaint.
				Event.current = new Event(Input.anyKeyUp ? EventType.KeyUp : EventType.Repaint);
				// Unity calls OnGUI several times per frame, with Layout and per-input events as
				// well as Repaint. Here each behaviour gets a single call, so code that relies on
				// those other events never sees them.
				CallAll(4);
				Event.current = null;
				Application.ProcessLoads(false);
				Coroutines.Resume(true);
				RunDestroys();
				Compact();
			}
			finally
			{
				s_InFrame = false;
				Time.s_InFixed = false;
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects)
			{
				MarkDestroyed(go);
			}
			foreach (Coroutine c in Coroutines.s_Running)
			{
				c.m_Done = true;
			}
			s_GameObjects.Clear();
			s_Components.Clear();
			s_Behaviours.Clear();
			s_PendingStart.Clear();
			s_Doomed.Clear();
			s_FindCache.Clear();
			s_Scenes.Clear();
			s_Loads.Clear();
			Coroutines.s_Running.Clear();
			s_InPrefabs = false;
			s_FixedAcc = 0;
			s_Version++;
			frameDuration = 1f / 30f;
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Screen.Reset();
			Application.s_LevelName = "";
			Physics.ResetState();
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
			}
		}

		internal static void Register(Component c)
		{
			s_Components.Add(c);
			if (c is MonoBehaviour mb)
			{
				s_Behaviours.Add(mb);
			}
			s_Version++;
		}

		internal static RequireComponent[] Required(Type t)
		{
			if (!s_Required.TryGetValue(t, out var r))
			{
				s_Required[t] = r = (RequireComponent[])t.GetCustomAttributes(typeof(RequireComponent), true);
			}
			return r;
		}

		// Live scene objects of a type (active GameObjects only), in creation order.
		internal static IEnumerable<Object> Live(Type type)
		{
			if (type == typeof(GameObject))
			{
				for (int i = 0; i < s_GameObjects.Count; i++)
				{
					GameObject go = s_GameObjects[i];
					if (!go.m_Destroyed && go.activeInHierarchy)
					{
						yield return go;
					}
				}
				yield break;
			}
			IList list = typeof(MonoBehaviour).IsAssignableFrom(type) ? s_Behaviours : s_Components;
			for (int i = 0; i < list.Count; i++)
			{
				var c = (Component)list[i];
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy)
				{
					yield return c;
				}
			}
		}

		// Awake (once) then OnEnable, as AddComponent and activation do.
		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				s_PendingStart.Add(b);
				Messages.Call(b, b.m_Msgs.awake, null);
			}
			if (b.m_Enabled && !b.m_EnableCalled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
			{
				b.m_EnableCalled = true;
				Messages.Call(b, b.m_Msgs.onEnable, null);
			}
		}

		static void Sleep(MonoBehaviour b)
		{
			if (b.m_EnableCalled)
			{
				b.m_EnableCalled = false;
				Messages.Call(b, b.m_Msgs.onDisable, null);
			}
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			GameObject go = b.m_GameObject;
			if (!b.m_Awoken || b.m_Destroyed || go is null || go.m_IsPrefab || !go.activeInHierarchy)
			{
				return;
			}
			if (b.m_Enabled)
			{
				Wake(b);
			}
			else
			{
				Sleep(b);
			}
		}

		// The GameObject has just become active (or inactive) in the hierarchy.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (go.m_IsPrefab || go.m_Destroyed || (active && !go.activeInHierarchy))
			{
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour b && !b.m_Destroyed)
				{
					if (!active)
					{
						Sleep(b);
						Coroutines.Stop(b, null);
					}
					else if (go.activeInHierarchy)
					{
						Wake(b);
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_Active)
				{
					ActiveChanged(child.m_GameObject, active);
				}
			}
		}

		static void RunStarts()
		{
			if (s_PendingStart.Count == 0)
			{
				return;
			}
			List<MonoBehaviour> list = s_PendingStart;
			s_PendingStart = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in list)
			{
				if (b.m_Destroyed)
				{
					continue;
				}
				if (b.m_Enabled && b.m_GameObject.activeInHierarchy)
				{
					b.m_Started = true;
					Messages.Call(b, b.m_Msgs.start, null);
				}
				else
				{
					s_PendingStart.Add(b);
				}
			}
		}

		// 1 Update, 2 FixedUpdate, 3 LateUpdate, 4 OnGUI.
		static void CallAll(int which)
		{
			int n = s_Behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = s_Behaviours[i];
				if (b.m_Destroyed || !b.m_Started || !b.m_Enabled)
				{
					continue;
				}
				Messages.Msg m = which == 1 ? b.m_Msgs.update : which == 2 ? b.m_Msgs.fixedUpdate : which == 3 ? b.m_Msgs.lateUpdate : b.m_Msgs.onGUI;
				if (m != null && b.m_GameObject.activeInHierarchy)
				{
					Messages.Call(b, m, null);
				}
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj != null)
			{
				s_Doomed.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t - 1e-6));
			}
		}

		static void RunDestroys()
		{
			for (int guard = 0; guard < 100 && s_Doomed.Count > 0; guard++)
			{
				var due = new List<Object>();
				s_Doomed.RemoveAll(p =>
				{
					if (Time.s_Time >= p.Value)
					{
						due.Add(p.Key);
						return true;
					}
					return false;
				});
				if (due.Count == 0)
				{
					break;
				}
				foreach (Object o in due)
				{
					DestroyNow(o);
				}
			}
		}

		// OnDisable and OnDestroy run while the objects are still alive; then they compare equal to null.
		internal static void DestroyNow(Object obj)
		{
			// Destroying a Transform is skipped without any message here, whereas Unity logs an
			// error saying a Transform cannot be destroyed.
			if (obj == null || obj.m_Dying || obj is Transform)
			{
				return;
			}
			obj.m_Dying = true;
			s_Version++;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy)
				{
					ActiveChanged(go, false);
				}
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						Ended(c);
					}
				}
				go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
				foreach (GameObject g in tree)
				{
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components)
					{
						c.m_Destroyed = true;
					}
				}
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && !c.m_GameObject.m_IsPrefab)
				{
					Sleep(b);
				}
				Ended(c);
				c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			go.m_Dying = true;
			tree.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				Collect(child.m_GameObject, tree);
			}
		}

		static void Ended(Component c)
		{
			c.m_Dying = true;
			if (c is MonoBehaviour b && !b.m_Destroyed && !c.m_GameObject.m_IsPrefab)
			{
				Coroutines.Stop(b, null);
				if (b.m_Awoken)
				{
					Messages.Call(b, b.m_Msgs.onDestroy, null);
				}
			}
		}

		static void Compact()
		{
			s_GameObjects.RemoveAll(o => o.m_Destroyed);
			s_Components.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(o => o.m_Destroyed);
			Coroutines.Compact();
		}

		// Destroys every root GameObject not kept with DontDestroyOnLoad (a non-additive scene load).
		internal static void UnloadScene()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent is null && !go.m_DontDestroy)
				{
					DestroyNow(go);
				}
			}
		}
	}

	// Finds Unity messages by name through the class hierarchy (private and inherited ones too) and calls them.
	internal static class Messages
	{
		internal sealed class Msg
		{
			internal MethodInfo method;
			internal int argc;
			internal Type argType;
		}

		internal sealed class TypeMsgs
		{
			internal Msg awake, start, update, fixedUpdate, lateUpdate, onEnable, onDisable, onDestroy, onGUI;
		}

		static readonly Dictionary<Type, TypeMsgs> s_Types = new Dictionary<Type, TypeMsgs>();
		static readonly Dictionary<(Type, string), Msg> s_Cache = new Dictionary<(Type, string), Msg>();

		internal static TypeMsgs For(Type t)
		{
			if (!s_Types.TryGetValue(t, out TypeMsgs m))
			{
				s_Types[t] = m = new TypeMsgs
				{
					awake = Find(t, "Awake"),
					start = Find(t, "Start"),
					update = Find(t, "Update"),
					fixedUpdate = Find(t, "FixedUpdate"),
					lateUpdate = Find(t, "LateUpdate"),
					onEnable = Find(t, "OnEnable"),
					onDisable = Find(t, "OnDisable"),
					onDestroy = Find(t, "OnDestroy"),
					onGUI = Find(t, "OnGUI")
				};
			}
			return m;
		}

		internal static Msg Find(Type type, string name)
		{
			if (s_Cache.TryGetValue((type, name), out Msg found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && !mi.IsGenericMethodDefinition)
					{
						ParameterInfo[] ps = mi.GetParameters();
						if (ps.Length <= 1)
						{
							found = new Msg { method = mi, argc = ps.Length, argType = ps.Length == 1 ? ps[0].ParameterType : null };
							break;
						}
					}
				}
				if (found != null)
				{
					break;
				}
			}
			s_Cache[(type, name)] = found;
			return found;
		}

		internal static object Arg(Msg m, object value)
		{
			return value == null && m.argType.IsValueType ? Activator.CreateInstance(m.argType) : value;
		}

		// Calls a message; an exception is logged and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour target, Msg m, object value)
		{
			if (m == null)
			{
				return;
			}
			try
			{
				object r = m.method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.argc == 0 ? null : new[] { Arg(m, value) }, null);
				if (r is IEnumerator e)
				{
					Coroutines.Start(target, e, null);
				}
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
		}
	}
}
