// Stand-in for the Unity engine (UnityEngine.GameObject), written from this game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>(4);
		internal readonly Transform m_Transform;
		internal bool m_Active = true, m_IsPrefab, m_DontDestroy;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_IsPrefab = EngineLoop.s_InPrefabs;
			if (!m_IsPrefab)
			{
				EngineLoop.s_GameObjects.Add(this);
			}
			m_Transform = new Transform();
			Attach(m_Transform);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is stored as the tag, and null becomes Untagged. Unity rejects a tag not
		/// defined in the project with an error.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// The layer is stored unchecked here, whereas Unity reports an error for a value outside 0
		/// to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => m_Active;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t is not null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_Active)
					{
						return false;
					}
				}
				return true;
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_Active == value || m_Destroyed)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_Active = value;
			EngineLoop.s_Version++;
			if (was != activeInHierarchy)
			{
				EngineLoop.ActiveChanged(this, !was);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.m_GameObject.SetActiveRecursively(state);
			}
			SetActive(state);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (!m_IsPrefab)
			{
				EngineLoop.Register(c);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
			{
				return m_Transform;
			}
			foreach (RequireComponent rc in EngineLoop.Required(type))
			{
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
				{
					if (req != null && GetComponent(req) == null)
					{
						AddComponent(req.IsAbstract && typeof(Collider).IsAssignableFrom(req) ? typeof(BoxCollider) : req);
					}
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && !m_IsPrefab && activeInHierarchy)
			{
				EngineLoop.Wake(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T t)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive, bool first)
		{
			if (!includeInactive && !m_Active)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				if (c is T t)
				{
					list.Add(t);
					if (first)
					{
						return;
					}
				}
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				child.m_GameObject.Collect(list, includeInactive, first);
				if (first && list.Count > 0)
				{
					return;
				}
			}
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				Collect(list, includeInactive, false);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>(1);
			if (includeInactive || activeInHierarchy)
			{
				Collect(list, includeInactive, true);
			}
			return list.Count > 0 ? list[0] : default;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t is not null; t = t.m_Parent)
			{
				if (t.m_GameObject.activeInHierarchy)
				{
					T c = t.m_GameObject.GetComponent<T>();
					if (c != null)
					{
						return c;
					}
				}
			}
			return default;
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_Destroyed)
				{
					Messages.Msg m = Messages.Find(mb.GetType(), methodName);
					if (m != null)
					{
						received = true;
						Messages.Call(mb, m, value);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Every primitive type gets a SphereCollider here, and no mesh is assigned. Unity
			// gives each type its own mesh and a matching collider, such as a BoxCollider for a
			// Cube or a CapsuleCollider for a Capsule.
			go.AddComponent<SphereCollider>();
			return go;
		}

		public static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			foreach (GameObject go in EngineLoop.s_GameObjects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (slash < 0 && go.name == name)
				{
					return go;
				}
				if (slash >= 0 && go.m_Transform.m_Parent is null)
				{
					string path = name.TrimStart('/');
					int s = path.IndexOf('/');
					if (s > 0 && go.name == path.Substring(0, s))
					{
						Transform t = go.m_Transform.Find(path.Substring(s + 1));
						if (t is not null && t.m_GameObject.activeInHierarchy)
						{
							return t.m_GameObject;
						}
					}
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.s_GameObjects)
			{
				if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.s_GameObjects)
			{
				if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
	}
}
