// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioListener, AudioClip, FFTWindow), written from this game's calls: nothing is heard; plays are timed, and each one prints its clip (an "Audio:" line), as a device stand-in may.
using System;

namespace UnityEngine
{
	public enum FFTWindow
	{
		Rectangular = 0,
	}

	public class AudioClip : Object
	{
		public float length { get; set; }

		// host side: a clip of the given length in seconds
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool m_Playing;
		float m_Start;

		float Elapsed => (Time.realtimeSinceStartup - m_Start) * Math.Abs(pitch);

		public bool isPlaying => m_Playing && clip != null && (loop || Elapsed < clip.length);

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			m_Playing = true;
			m_Start = Time.realtimeSinceStartup;
			Console.Out.WriteLine("Audio: " + clip.name);
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
			{
				Console.Out.WriteLine("Audio: " + clip.name);
			}
		}
	}

	public class AudioListener : Behaviour
	{
		// there is no audio: the spectrum is silent
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
	}
}
