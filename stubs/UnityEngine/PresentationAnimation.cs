// Stand-in for the Unity engine (UnityEngine.Animation, AnimationState, AnimationClip, Animator, ParticleSystem), written from this game's calls: nothing moves, play state and clip timing are kept.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;

		// host side: a clip of the given length in seconds
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// Time runs from Play at the state's speed (scaled time); a state ends when it passes either end (the game sets no wrap
	// mode, so none loops).
	[Serializable]
	public class AnimationState
	{
		public string name;
		public float length;
		[SerializeField] float m_Speed = 1f;
		[SerializeField] float m_Time;
		[SerializeField] bool m_Enabled;
		float m_Stamp;

		public AnimationState(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float speed
		{
			get => m_Speed;
			set
			{
				Rebase();
				m_Speed = value;
			}
		}

		float raw => m_Enabled ? m_Time + (Time.time - m_Stamp) * m_Speed : m_Time;

		// a state that ran past its end is stopped and rewound, as in Unity
		public float time
		{
			get => m_Enabled && !running ? 0f : raw;
			set
			{
				m_Time = value;
				m_Stamp = Time.time;
			}
		}

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				Rebase();
				m_Enabled = value;
			}
		}

		internal bool running
		{
			get
			{
				if (!m_Enabled)
				{
					return false;
				}
				float t = raw;
				return m_Speed >= 0f ? t < length : t > 0f;
			}
		}

		void Rebase()
		{
			m_Time = time;
			m_Stamp = Time.time;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		[SerializeField] List<AnimationState> m_States = new List<AnimationState>();

		public AnimationState this[string name] => m_States.Find(s => s.name == name);

		// host / prefab builder (not Unity API): adds a state of that name and length
		public AnimationState AddClip(string name, float length)
		{
			return AddClip(new AnimationClip(name, length), name);
		}

		public AnimationState AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState state = new AnimationState(newName, clip != null ? clip.length : 0f);
			m_States.Add(state);
			if (this.clip == null)
			{
				this.clip = clip;
			}
			return state;
		}

		public void RemoveClip(string clipName) => m_States.RemoveAll(s => s.name == clipName);

		public bool Play()
		{
			if (clip != null && this[clip.name] != null)
			{
				return Play(clip.name);
			}
			return m_States.Count > 0 && Play(m_States[0].name);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			foreach (AnimationState s in m_States)
			{
				if (s != state && s.enabled)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
			if (state.enabled && !state.running)
			{
				state.enabled = false;
				state.time = 0f;
			}
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public IEnumerator GetEnumerator() => new List<AnimationState>(m_States).GetEnumerator();
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName)
		{
		}
	}

	// Stores its duration and loop flag; nothing plays.
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
	}
}
