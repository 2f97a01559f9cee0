// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour), written from this game's calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.m_Transform;
		public override string name { get { return m_GameObject is not null ? m_GameObject.name : base.name; } set { if (m_GameObject is not null) m_GameObject.name = value; else base.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		/// <summary>
		/// The tag is only compared as a string, so a tag that is not defined just gives false in
		/// this stub, whereas Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string tag) => m_GameObject.tag == tag;

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();

		public Rigidbody rigidbody => m_GameObject.GetComponent<Rigidbody>();
		public Collider collider => m_GameObject.GetComponent<Collider>();
		public Renderer renderer => m_GameObject.GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					if (this is MonoBehaviour mb)
					{
						EngineLoop.EnabledChanged(mb);
					}
				}
			}
		}

		public bool isActiveAndEnabled => m_Enabled && m_GameObject is not null && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly Messages.TypeMsgs m_Msgs;
		internal bool m_Awoken, m_Started, m_EnableCalled;
		internal List<Coroutine> m_Coroutines;

		public MonoBehaviour()
		{
			m_Msgs = Messages.For(GetType());
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			Messages.Msg m = Messages.Find(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.argc == 0 ? null : new[] { Messages.Arg(m, value) };
			return Coroutines.Start(this, (IEnumerator)m.method.Invoke(this, args), methodName);
		}

		// Unity 4: stops only the coroutines that were started by this name.
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_Name == methodName);
		public void StopAllCoroutines() => Coroutines.Stop(this, null);
	}
}
