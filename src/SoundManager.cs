using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays music and sounds by their event path ("Music/BGM_Sparta", "Crowd/sfx_crowd_dash", ...).
/// It keeps the music and mute state; playback goes to AudioSources on this object.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	public float fadeOutTime = 2f;
	public float clipLength = 1f;

	private bool musicEnabled = true;
	private bool soundEnabled = true;

	private string currentMusic;
	private string loopedSound;
	private float musicVolume = Constants.MUSIC_VOLUME;
	private AudioSource musicSource;
	private AudioSource soundSource;
	private AudioSource loopSource;
	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	void Awake()
	{
		musicSource = NewSource(true);
		soundSource = NewSource(false);
		loopSource = NewSource(true);
	}

	AudioSource NewSource(bool loop)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.loop = loop;
		return source;
	}

	AudioClip GetClip(string path)
	{
		AudioClip clip;
		if (!clips.TryGetValue(path, out clip))
		{
			clip = new AudioClip(path, clipLength);
			clips.Add(path, clip);
		}
		return clip;
	}

	/// <summary>
	/// The same track asked for again keeps playing; the world's music triggers call this on entry.
	/// </summary>
	public void PlayMusic(string path)
	{
		if (path == currentMusic && musicSource.isPlaying)
		{
			return;
		}
		StopAllCoroutines();
		currentMusic = path;
		musicSource.clip = GetClip(path);
		musicSource.volume = musicVolume;
		if (musicEnabled)
		{
			musicSource.Play();
		}
	}

	public void StopMusic()
	{
		StopAllCoroutines();
		musicSource.Stop();
		currentMusic = null;
	}

	/// <summary>
	/// Fades in real time, so it also ends while the game is paused or loading.
	/// </summary>
	public void FadeOutMusic()
	{
		if (currentMusic != null)
		{
			StopAllCoroutines();
			StartCoroutine(FadeOut());
		}
	}

	IEnumerator FadeOut()
	{
		float startVolume = musicSource.volume;
		for (float t = 0f; t < fadeOutTime; t += Time.unscaledDeltaTime)
		{
			musicSource.volume = Mathf.Lerp(startVolume, 0f, t / fadeOutTime);
			yield return null;
		}
		StopMusic();
	}

	/// <summary>
	/// Back to full volume when the action phase resumes.
	/// </summary>
	public void ToneUpMusic()
	{
		SetMusicVolume(Constants.MUSIC_VOLUME);
	}

	/// <summary>
	/// Down to 10% while the game is paused.
	/// </summary>
	public void ToneDownMusic()
	{
		SetMusicVolume(Constants.TONED_DOWN_MUSIC_VOLUME);
	}

	void SetMusicVolume(float volume)
	{
		musicVolume = volume;
		musicSource.volume = volume;
	}

	/// <summary>
	/// One-shot sound; source is the object that makes it (null for interface sounds).
	/// </summary>
	public void PlaySound(string path, GameObject source = null)
	{
		if (!soundEnabled)
		{
			return;
		}
		soundSource.PlayOneShot(GetClip(path));
	}

	/// <summary>
	/// One looped sound at a time; a new one replaces the old.
	/// </summary>
	public void PlayLoopedSound(string path, GameObject source)
	{
		loopedSound = path;
		if (!soundEnabled)
		{
			return;
		}
		loopSource.clip = GetClip(path);
		loopSource.Play();
	}

	public void StopLoopedSound()
	{
		loopSource.Stop();
		loopedSound = null;
	}

	public void DisableMusic()
	{
		musicEnabled = false;
		musicSource.Stop();
	}

	public void DisableSound()
	{
		soundEnabled = false;
		loopSource.Stop();
	}
}
