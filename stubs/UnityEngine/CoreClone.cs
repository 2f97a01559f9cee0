// Stand-in for the Unity engine (Object.Instantiate: cloning with serialized field values), written from this game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject ?? (original as Component)?.m_GameObject;
			if (go == null)
			{
				Object copy = original.ShallowClone();
				copy.m_Id = Object.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(go, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component c && !(c is Transform))
				{
					CopyFields(c, pair.Value, c.GetType(), map, 0);
				}
			}
			root.name = go.name + "(Clone)";
			Transform t = root.m_Transform;
			t.m_LocalPosition = placed ? position : go.m_Transform.position;
			t.m_LocalRotation = placed ? rotation : go.m_Transform.rotation;
			if (root.m_Active)
			{
				EngineLoop.ActiveChanged(root, true);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			dst.m_Active = src.m_Active;
			Transform st = src.m_Transform, dt = dst.m_Transform;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src.m_Components)
			{
				if (!(c is Transform))
				{
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					dst.Attach(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in st.m_Children)
			{
				CloneTree(child.m_GameObject, dt, map);
			}
			return dst;
		}

		// Unity's serialized fields: public or [SerializeField], not [NonSerialized], readonly, static or delegates.
		static FieldInfo[] Fields(Type type)
		{
			if (!s_Fields.TryGetValue(type, out FieldInfo[] fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
						{
							list.Add(f);
						}
					}
				}
				s_Fields[type] = fields = list.ToArray();
			}
			return fields;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serializable(t.GetGenericArguments()[0]);
			}
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsByRef)
			{
				return false;
			}
			return t.IsValueType || (!t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(type))
			{
				f.SetValue(dst, Copy(f.GetValue(src), map, depth));
			}
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object m) ? m : o;
				case string _:
					return v;
				case Array a:
				{
					Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++)
					{
						r.SetValue(Copy(a.GetValue(i), map, depth), i);
					}
					return r;
				}
				case IList list when v.GetType().IsGenericType:
				{
					var r = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in list)
					{
						r.Add(Copy(e, map, depth));
					}
					return r;
				}
			}
			Type t = v.GetType();
			// Structs are returned as they are, so Object references inside a struct still point
			// at the originals; Unity maps them to the clones.
			if (t.IsValueType)
			{
				return v;
			}
			if (depth >= 7)
			{
				return null;
			}
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, t, map, depth + 1);
			return copy;
		}
	}
}
