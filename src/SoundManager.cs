using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays music and sounds by their event path ("Music/BGM_Sparta", "Crowd/sfx_crowd_dash", ...).
/// It keeps the music and mute state; playback goes to AudioSources on this object, and every play
/// is written to the log.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	public float fadeOutTime = 2f;
	public float clipLength = 1f;

	public bool musicEnabled = true;
	public bool soundEnabled = true;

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
			Debug.Log("[Sound] music " + path);
		}
	}

	public void StopMusic()
	{
		StopAllCoroutines();
		musicSource.Stop();
		if (currentMusic != null)
		{
			Debug.Log("[Sound] music stopped " + currentMusic);
		}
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
		Debug.Log("[Sound] music fading out " + currentMusic);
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
		Debug.Log("[Sound] " + path + (source != null ? " at " + source.name : ""));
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
		Debug.Log("[Sound] loop " + path + (source != null ? " at " + source.name : ""));
	}

	public void StopLoopedSound()
	{
		if (loopedSound != null)
		{
			Debug.Log("[Sound] loop stopped " + loopedSound);
		}
		loopSource.Stop();
		loopedSound = null;
	}

	public void DisableMusic()
	{
		musicEnabled = false;
		musicSource.Stop();
		Debug.Log("[Sound] music disabled");
	}

	public void DisableSound()
	{
		soundEnabled = false;
		loopSource.Stop();
		Debug.Log("[Sound] sound disabled");
	}
}
