// Stand-in for the Unity engine (UnityEngine.Object, its attributes and small enums), written from this game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal int m_Id = NewId();
		internal bool m_Destroyed, m_Dying;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public int GetInstanceID() => m_Id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		internal static int NewId() => ++s_NextId;
		internal Object ShallowClone() => (Object)MemberwiseClone();

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn)
			{
				return true;
			}
			if (bn)
			{
				return a.m_Destroyed;
			}
			if (an)
			{
				return b.m_Destroyed;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => (object)o != null && !o.m_Destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, false, default, default);

		public static void Destroy(Object obj, float t = 0f) => EngineLoop.QueueDestroy(obj, t);
		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => EngineLoop.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.m_DontDestroy = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			if (EngineLoop.s_FindCache.TryGetValue(type, out var hit) && hit.Key == EngineLoop.s_Version)
			{
				return hit.Value;
			}
			Object found = null;
			foreach (Object o in EngineLoop.Live(type))
			{
				found = o;
				break;
			}
			EngineLoop.s_FindCache[type] = new KeyValuePair<int, Object>(EngineLoop.s_Version, found);
			return found;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (Object o in EngineLoop.Live(type))
			{
				list.Add(o);
			}
			// Typed array, so that (Location[])FindObjectsOfType(typeof(Location)) works as in Unity.
			Array a = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				a.SetValue(list[i], i);
			}
			return (Object[])a;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent, Type requiredComponent2 = null, Type requiredComponent3 = null)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	/// <summary>
	/// Has only Low and Normal, while Unity's enum also has BelowNormal and High.
	/// </summary>
	public enum ThreadPriority
	{
		Low = 0,
		Normal = 2
	}
}
