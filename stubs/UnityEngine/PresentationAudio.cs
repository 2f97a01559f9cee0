// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioListener, AudioClip, FFTWindow), written from this game's calls: nothing is heard, plays are timed and reported.
using System;

namespace UnityEngine
{
	public enum FFTWindow
	{
		Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5,
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;

		public AudioClip()
		{
		}

		// host side: a clip of the given length in seconds
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
			samples = (int)(length * frequency);
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f) { samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		// not Unity API: raised for every Play/PlayOneShot/PlayClipAtPoint (source is null for PlayClipAtPoint), for hosts and tests
		public static event Action<AudioSource, AudioClip> Played;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		bool m_Playing;
		float m_Start;

		float Elapsed => (Time.realtimeSinceStartup - m_Start) * Math.Abs(pitch);

		public bool isPlaying => m_Playing && clip != null && (loop || Elapsed < clip.length);

		public float time
		{
			get => !isPlaying ? 0f : loop && clip.length > 0f ? Elapsed % clip.length : Elapsed;
			set => m_Start = Time.realtimeSinceStartup - value / Math.Max(Math.Abs(pitch), 1E-6f);
		}

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			m_Playing = true;
			m_Start = Time.realtimeSinceStartup;
			Played?.Invoke(this, clip);
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void Pause()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
			{
				Played?.Invoke(this, clip);
			}
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip != null)
			{
				Played?.Invoke(null, clip);
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;

		// there is no audio: the spectrum and the output are silent
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
		public static void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);
	}
}
