// Stand-in for the Unity engine (UnityEngine.Animation, AnimationState, AnimationClip, WrapMode, Animator, ParticleSystem), written from this game's calls: nothing moves, play state and clip timing are kept.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8,
	}

	public class AnimationClip : Object
	{
		public float length;
		public float frameRate = 30f;
		public WrapMode wrapMode;

		public AnimationClip()
		{
		}

		// host side: a clip of the given length in seconds
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// Time runs from Play at the state's speed (scaled time); a non-looping state ends when it passes either end.
	[Serializable]
	public class AnimationState
	{
		[SerializeField] string m_Name;
		[SerializeField] float m_Length;
		[SerializeField] float m_Speed = 1f;
		[SerializeField] float m_Time;
		[SerializeField] bool m_Enabled;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float weight = 1f;
		public int layer;
		float m_Stamp;

		public AnimationState()
		{
		}

		public AnimationState(string name, float length)
		{
			m_Name = name;
			m_Length = length;
		}

		public string name { get => m_Name; set => m_Name = value; }
		public float length { get => m_Length; set => m_Length = value; }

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
		bool loops => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever;

		// a non-looping state that ran past its end is stopped and rewound, as in Unity
		public float time
		{
			get => m_Enabled && !loops && !running ? 0f : raw;
			set
			{
				m_Time = value;
				m_Stamp = Time.time;
			}
		}

		public float normalizedTime { get => m_Length > 0f ? time / m_Length : 0f; set => time = value * m_Length; }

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
				if (!m_Enabled || loops)
				{
					return m_Enabled;
				}
				float t = raw;
				return m_Speed >= 0f ? t < m_Length : t > 0f;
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
		public bool playAutomatically = true;
		public WrapMode wrapMode;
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
			AnimationState state = new AnimationState(newName, clip != null ? clip.length : 0f) { clip = clip, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default };
			m_States.Add(state);
			if (this.clip == null)
			{
				this.clip = clip;
			}
			return state;
		}

		public void RemoveClip(string clipName) => m_States.RemoveAll(s => s.name == clipName);
		public int GetClipCount() => m_States.Count;

		public bool isPlaying => m_States.Exists(s => s.running);

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.running;
		}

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

		public void CrossFade(string animation) => Play(animation);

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
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public float speed = 1f;
		public bool applyRootMotion;

		// not Unity API: the state last passed to Play
		public string playedState { get; private set; }

		public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
		public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);

		public void Play(string stateName, int layer, float normalizedTime)
		{
			playedState = stateName;
		}

		T Get<T>(string name) => m_Params.TryGetValue(name, out object v) && v is T t ? t : default(T);
		public void SetBool(string name, bool value) => m_Params[name] = value;
		public bool GetBool(string name) => Get<bool>(name);
		public void SetFloat(string name, float value) => m_Params[name] = value;
		public float GetFloat(string name) => Get<float>(name);
		public void SetInteger(string name, int value) => m_Params[name] = value;
		public int GetInteger(string name) => Get<int>(name);
		public void SetTrigger(string name) => m_Params[name] = true;
		public void ResetTrigger(string name) => m_Params.Remove(name);
	}

	// Plays for duration + startLifetime (scaled time) unless it loops; emits nothing.
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;
		bool m_Playing;
		bool m_Paused;
		float m_Start;

		public int particleCount => 0;
		public float time => m_Playing ? Math.Min(Time.time - m_Start, loop ? float.MaxValue : duration) : 0f;
		public bool isPlaying => m_Playing && !m_Paused && (loop || Time.time - m_Start < startDelay + duration + startLifetime);
		public bool isPaused => m_Paused;
		public bool isStopped => !isPlaying && !m_Paused;

		ParticleSystem[] Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };

		void PlaySelf()
		{
			if (!m_Paused || !m_Playing)
			{
				m_Start = Time.time;
			}
			m_Playing = true;
			m_Paused = false;
		}

		public void Play() => Play(true);

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p.PlaySelf();
			}
		}

		public void Stop() => Stop(true);

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p.m_Playing = false;
				p.m_Paused = false;
			}
		}

		public void Pause() => Pause(true);

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p.m_Paused = p.m_Playing;
			}
		}

		public void Clear() => Clear(true);
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public bool IsAlive() => isPlaying;
		public bool IsAlive(bool withChildren) => Array.Exists(Family(withChildren), p => p.isPlaying);
	}
}
