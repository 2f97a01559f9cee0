// Stand-in for Unity Serializer (LevelSerializer, LevelLoader, PrefabIdentifier, SerializeAll, Radical, GetAllComponentsInChildren), written from this game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

// Private fields of the marked class are saved too.
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class SerializeAll : Attribute
{
}

// Marks a saved tree; loading a tree first destroys live marked objects of the same name.
public class PrefabIdentifier : MonoBehaviour
{
}

// Loads over a couple of frames, as the real loader does, then calls back.
public class LevelLoader : MonoBehaviour
{
	public GameObject rootObject;

	internal IEnumerator Load(JsonObject data, Action<LevelLoader> onComplete)
	{
		yield return null;
		yield return null;
		rootObject = LevelSerializer.LoadTree(data);
		if (onComplete != null)
		{
			onComplete(this);
		}
		Destroy(gameObject);
	}
}

public static class Radical
{
	// Removes the component at once, so one of the same type can be added in the same frame.
	public static void RemoveComponent(GameObject go, Type type)
	{
		Component c = go.GetComponent(type);
		if (c != null)
		{
			UnityEngine.Object.DestroyImmediate(c);
		}
	}
}

public static class TransformExtensions
{
	// Includes inactive objects.
	public static T[] GetAllComponentsInChildren<T>(this Component c) where T : Component
	{
		return c.GetComponentsInChildren<T>(true);
	}
}

// A save file is JSON: each GameObject's name, tag, layer, active state, local transform, components
// and children. A component keeps its public and [SerializeField] fields (all fields with
// [SerializeAll]) and its enabled state; nested objects keep the same fields plus public get/set
// properties. Values: numbers, bools, strings, enums, chars, structs such as Vector3 and Color,
// arrays, lists and nested classes ("$type" where the runtime type differs from the declared one).
// References to UnityEngine objects, delegates and dictionaries are not saved.
public static class LevelSerializer
{
	// Folder for relative save-file names (host setting; empty = the working directory).
	public static string folder = string.Empty;

	const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	static string PathOf(string file)
	{
		return string.IsNullOrEmpty(folder) ? file : Path.Combine(folder, file);
	}

	public static void SaveObjectTreeToFile(string file, GameObject root)
	{
		File.WriteAllText(PathOf(file), SaveObject(root).ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
	}

	// Rebuilds the tree as live scene objects (through a LevelLoader, two frames later), then calls back.
	public static void LoadObjectTreeFromFile(string file, Action<LevelLoader> onComplete)
	{
		string path = PathOf(file);
		if (!File.Exists(path))
		{
			Debug.LogWarning("LevelSerializer: no save file " + path);
			return;
		}
		JsonObject data = (JsonObject)JsonNode.Parse(File.ReadAllText(path));
		LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
		loader.StartCoroutine(loader.Load(data, onComplete));
	}

	internal static GameObject LoadTree(JsonObject data)
	{
		string name = (string)data["name"];
		foreach (PrefabIdentifier old in UnityEngine.Object.FindObjectsOfType<PrefabIdentifier>())
		{
			if (old != null && old.gameObject.name == name)
			{
				UnityEngine.Object.DestroyImmediate(old.gameObject);
			}
		}
		return LoadObject(data, null);
	}

	static JsonObject SaveObject(GameObject go)
	{
		Transform t = go.transform;
		JsonArray components = new JsonArray();
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c == null || c is Transform)
			{
				continue;
			}
			JsonObject co = new JsonObject { ["type"] = c.GetType().FullName };
			if (c is Behaviour)
			{
				co["enabled"] = ((Behaviour)c).enabled;
			}
			co["fields"] = WriteMembers(c, c.GetType(), 0);
			components.Add(co);
		}
		JsonArray children = new JsonArray();
		foreach (Transform child in t)
		{
			children.Add(SaveObject(child.gameObject));
		}
		return new JsonObject
		{
			["name"] = go.name,
			["tag"] = go.tag,
			["layer"] = go.layer,
			["active"] = go.activeSelf,
			["position"] = Write(t.localPosition, typeof(Vector3), 0),
			["rotation"] = Write(t.localRotation, typeof(Quaternion), 0),
			["scale"] = Write(t.localScale, typeof(Vector3), 0),
			["components"] = components,
			["children"] = children,
		};
	}

	static GameObject LoadObject(JsonObject d, Transform parent)
	{
		GameObject go = new GameObject((string)d["name"]);
		Transform t = go.transform;
		if (parent != null)
		{
			t.parent = parent;
		}
		string tag = (string)d["tag"];
		if (!string.IsNullOrEmpty(tag) && tag != "Untagged")
		{
			go.tag = tag;
		}
		go.layer = (int)d["layer"];
		t.localPosition = (Vector3)Read(d["position"], typeof(Vector3));
		t.localRotation = (Quaternion)Read(d["rotation"], typeof(Quaternion));
		t.localScale = (Vector3)Read(d["scale"], typeof(Vector3));
		foreach (JsonNode node in (JsonArray)d["components"])
		{
			JsonObject co = (JsonObject)node;
			Type type = FindType((string)co["type"]);
			if (type == null || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogWarning("LevelSerializer: unknown component type " + (string)co["type"]);
				continue;
			}
			Component c = go.GetComponent(type);
			if (c == null)
			{
				c = go.AddComponent(type);
			}
			if (c == null)
			{
				continue;
			}
			if (co["fields"] is JsonObject fields)
			{
				ReadMembers(c, fields);
			}
			if (c is Behaviour && co["enabled"] != null)
			{
				((Behaviour)c).enabled = (bool)co["enabled"];
			}
		}
		foreach (JsonNode child in (JsonArray)d["children"])
		{
			LoadObject((JsonObject)child, t);
		}
		if (!(bool)d["active"])
		{
			go.SetActive(false);
		}
		return go;
	}

	static Type FindType(string name)
	{
		return typeof(LevelSerializer).Assembly.GetType(name) ?? Type.GetType(name);
	}

	static Type ElementType(Type t)
	{
		if (t.IsArray)
		{
			return t.GetElementType();
		}
		return t.IsGenericType && typeof(IList).IsAssignableFrom(t) ? t.GetGenericArguments()[0] : null;
	}

	static bool Skipped(Type t)
	{
		Type e = ElementType(t);
		return typeof(Delegate).IsAssignableFrom(t) || typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsPointer || t == typeof(IntPtr)
			|| typeof(IDictionary).IsAssignableFrom(t) || (e != null && Skipped(e));
	}

	static IEnumerable<FieldInfo> Fields(Type t)
	{
		bool all = t.IsDefined(typeof(SerializeAll), true);
		for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
		{
			if (c.Namespace == "UnityEngine" && typeof(UnityEngine.Object).IsAssignableFrom(c))
			{
				yield break;
			}
			foreach (FieldInfo f in c.GetFields(Declared))
			{
				if (!f.IsInitOnly && !f.IsNotSerialized && (all || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !Skipped(f.FieldType))
				{
					yield return f;
				}
			}
		}
	}

	// Public read/write properties, for plain classes and structs of the game only.
	static IEnumerable<PropertyInfo> Properties(Type t)
	{
		if (typeof(UnityEngine.Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine")
		{
			yield break;
		}
		foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
		{
			if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null && !Skipped(p.PropertyType))
			{
				yield return p;
			}
		}
	}

	static JsonObject WriteMembers(object v, Type t, int depth)
	{
		JsonObject o = new JsonObject();
		foreach (FieldInfo f in Fields(t))
		{
			o[f.Name] = Write(f.GetValue(v), f.FieldType, depth + 1);
		}
		foreach (PropertyInfo p in Properties(t))
		{
			if (!o.ContainsKey(p.Name))
			{
				o[p.Name] = Write(p.GetValue(v), p.PropertyType, depth + 1);
			}
		}
		return o;
	}

	static void ReadMembers(object target, JsonObject o)
	{
		Type t = target.GetType();
		JsonNode n;
		foreach (FieldInfo f in Fields(t))
		{
			if (o.TryGetPropertyValue(f.Name, out n))
			{
				f.SetValue(target, Read(n, f.FieldType));
			}
		}
		foreach (PropertyInfo p in Properties(t))
		{
			if (o.TryGetPropertyValue(p.Name, out n))
			{
				p.SetValue(target, Read(n, p.PropertyType));
			}
		}
	}

	static JsonNode Write(object v, Type declared, int depth)
	{
		if (v == null || depth > 32)
		{
			return null;
		}
		Type t = v.GetType();
		if (v is string || v is char || t.IsEnum)
		{
			return JsonValue.Create(v.ToString());
		}
		if (v is bool)
		{
			return JsonValue.Create((bool)v);
		}
		if (v is float || v is double)
		{
			double d = Convert.ToDouble(v);
			if (!double.IsFinite(d))
			{
				return JsonValue.Create(d.ToString(CultureInfo.InvariantCulture));
			}
			return v is float ? JsonValue.Create((float)v) : JsonValue.Create(d);
		}
		if (t.IsPrimitive || v is decimal)
		{
			return JsonValue.Create(Convert.ToDecimal(v, CultureInfo.InvariantCulture));
		}
		Type e = ElementType(t);
		if (e != null)
		{
			JsonArray a = new JsonArray();
			foreach (object item in (IList)v)
			{
				a.Add(Write(item, e, depth + 1));
			}
			return a;
		}
		JsonObject o = WriteMembers(v, t, depth);
		if (t != declared)
		{
			o["$type"] = t.FullName;
		}
		return o;
	}

	static object Read(JsonNode n, Type t)
	{
		if (n == null)
		{
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}
		if (n is JsonObject && n["$type"] != null)
		{
			t = FindType((string)n["$type"]) ?? t;
		}
		if (t == typeof(string))
		{
			return (string)n;
		}
		if (t.IsEnum)
		{
			return Enum.Parse(t, (string)n);
		}
		if (t == typeof(char))
		{
			string s = (string)n;
			return s.Length > 0 ? s[0] : '\0';
		}
		if (t == typeof(bool))
		{
			return (bool)n;
		}
		if (t.IsPrimitive || t == typeof(decimal))
		{
			JsonValue jv = (JsonValue)n;
			if (jv.GetValueKind() == JsonValueKind.String)
			{
				return Convert.ChangeType(double.Parse((string)n, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
			}
			return t == typeof(float) || t == typeof(double)
				? Convert.ChangeType(jv.GetValue<double>(), t, CultureInfo.InvariantCulture)
				: Convert.ChangeType(jv.GetValue<decimal>(), t, CultureInfo.InvariantCulture);
		}
		Type e = ElementType(t);
		if (e != null && n is JsonArray)
		{
			JsonArray a = (JsonArray)n;
			IList list = t.IsArray ? Array.CreateInstance(e, a.Count) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < a.Count; i++)
			{
				object item = Read(a[i], e);
				if (t.IsArray)
				{
					list[i] = item;
				}
				else
				{
					list.Add(item);
				}
			}
			return list;
		}
		if (n is JsonObject)
		{
			object obj = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			ReadMembers(obj, (JsonObject)n);
			return obj;
		}
		return t.IsValueType ? Activator.CreateInstance(t) : null;
	}
}
