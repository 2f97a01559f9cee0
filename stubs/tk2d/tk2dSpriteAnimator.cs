// Stand-in for 2D Toolkit sprite animation (tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip, tk2dSpriteAnimationFrame), written from this game's calls.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
	public bool triggerEvent;
	public string eventInfo = string.Empty;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		LoopSection,
		Once,
		PingPong,
		Single,
	}

	public string name = "Default";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public int loopStart;
	public WrapMode wrapMode = WrapMode.Loop;
}

// A clip library; its clips are shared by every animator that uses it.
public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public int GetClipIdByName(string name)
	{
		for (int i = 0; i < clips.Length; i++)
		{
			if (clips[i] != null && clips[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}

	public tk2dSpriteAnimationClip GetClipById(int id)
	{
		return id >= 0 && id < clips.Length ? clips[id] : null;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return GetClipById(GetClipIdByName(name));
	}
}

// Clip time runs in frames at ClipFps, on Time.deltaTime in LateUpdate. Each frame entered fires
// AnimationEventTriggered when it has triggerEvent; a Once clip stops on its last frame and fires
// AnimationCompleted when its time passes the end. Loop, LoopSection and PingPong never complete;
// Single shows its first frame. A clip without frames times as one frame.
public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField]
	tk2dSpriteAnimation library;
	public bool playAutomatically;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	float clipFps = -1f;
	int lastStep = -1;
	bool playing;
	bool paused;
	int serial;

	public tk2dSpriteAnimation Library
	{
		get { return library; }
		set { library = value; }
	}

	// The first clip: the game sets no default clip id.
	public tk2dSpriteAnimationClip DefaultClip
	{
		get { return GetClipById(0); }
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return currentClip; }
	}

	public float ClipFps
	{
		get { return clipFps; }
		set { clipFps = value; }
	}

	public float ClipTimeSeconds
	{
		get { return clipFps > 0f ? clipTime / clipFps : 0f; }
	}

	public int CurrentFrame
	{
		get { return currentClip == null ? 0 : FrameAt(currentClip, Math.Max(lastStep, 0)); }
	}

	public tk2dBaseSprite Sprite
	{
		get { return GetComponent<tk2dBaseSprite>(); }
	}

	void Awake()
	{
		if (playAutomatically && currentClip == null)
		{
			Play(DefaultClip);
		}
	}

	void Start()
	{
		Awake();
	}

	public int GetClipIdByName(string name)
	{
		return library != null ? library.GetClipIdByName(name) : -1;
	}

	public tk2dSpriteAnimationClip GetClipById(int id)
	{
		return library != null ? library.GetClipById(id) : null;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return library != null ? library.GetClipByName(name) : null;
	}

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = GetClipByName(name);
		if (clip == null)
		{
			Debug.LogWarning("tk2dSpriteAnimator: no clip named " + name + " on " + this.name);
			return;
		}
		Play(clip);
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		Play(clip, 0f, 0f);
	}

	// clipStartTime in seconds; overrideFps <= 0 uses the clip's fps. Playing the clip that is already
	// playing from time 0 only sets the rate (and resumes), so repeated calls do not restart it.
	public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
	{
		if (clip == null)
		{
			return;
		}
		float fps = overrideFps > 0f ? overrideFps : clip.fps;
		int n = Math.Max(clip.frames == null ? 0 : clip.frames.Length, 1);
		bool same = clip == currentClip;
		if ((same && playing && clipStartTime == 0f) || (same && !playing && clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipStartTime * fps >= n))
		{
			// Already running, or a finished one-shot asked to resume past its end.
			clipFps = fps;
			paused = false;
			return;
		}
		int oldFrame = same && playing ? CurrentFrame : -1;
		serial++;
		currentClip = clip;
		clipFps = fps;
		playing = true;
		paused = false;
		clipTime = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single ? 0f : Math.Max(clipStartTime * fps, 0f);
		int step = (int)Math.Floor(clipTime);
		// Replaying from the frame already shown does not fire that frame's event again.
		lastStep = FrameAt(clip, step) == oldFrame ? step : step - 1;
		ShowFrame(clip, FrameAt(clip, step));
		Process();
	}

	public void Stop()
	{
		serial++;
		playing = false;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	public void UpdateAnimation(float deltaTime)
	{
		if (!playing || paused || currentClip == null || clipFps <= 0f)
		{
			return;
		}
		clipTime += deltaTime * clipFps;
		Process();
	}

	static int FrameAt(tk2dSpriteAnimationClip clip, int step)
	{
		int n = Math.Max(clip.frames == null ? 0 : clip.frames.Length, 1);
		switch (clip.wrapMode)
		{
			case tk2dSpriteAnimationClip.WrapMode.Once:
				return Math.Min(step, n - 1);
			case tk2dSpriteAnimationClip.WrapMode.Single:
				return 0;
			case tk2dSpriteAnimationClip.WrapMode.LoopSection:
				int ls = Mathf.Clamp(clip.loopStart, 0, n - 1);
				return step < n ? step : ls + (step - ls) % (n - ls);
			case tk2dSpriteAnimationClip.WrapMode.PingPong:
				if (n == 1)
				{
					return 0;
				}
				int p = step % (2 * n - 2);
				return p < n ? p : 2 * n - 2 - p;
			default:
				return step % n;
		}
	}

	void ShowFrame(tk2dSpriteAnimationClip clip, int f)
	{
		if (clip.frames != null && f < clip.frames.Length && clip.frames[f] != null && clip.frames[f].spriteCollection != null)
		{
			tk2dBaseSprite sprite = Sprite;
			if (sprite != null)
			{
				sprite.SetSprite(clip.frames[f].spriteCollection, clip.frames[f].spriteId);
			}
		}
	}

	// Fires the events of the frames entered since the last call (a long step catches up at most two
	// cycles), then completes a Once clip whose time has passed its end.
	void Process()
	{
		tk2dSpriteAnimationClip clip = currentClip;
		int n = Math.Max(clip.frames == null ? 0 : clip.frames.Length, 1);
		bool once = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single)
		{
			clipTime = 0f;
		}
		int s = serial;
		int step = (int)Math.Floor(clipTime);
		int last = once ? Math.Min(step, n - 1) : step;
		for (int k = Math.Max(lastStep + 1, last - 2 * n + 1); k <= last; k++)
		{
			lastStep = k;
			int f = FrameAt(clip, k);
			ShowFrame(clip, f);
			if (AnimationEventTriggered != null && clip.frames != null && f < clip.frames.Length && clip.frames[f] != null && clip.frames[f].triggerEvent)
			{
				AnimationEventTriggered(this, clip, f);
				if (serial != s)
				{
					return;
				}
			}
		}
		if (once && clipTime >= n)
		{
			clipTime = n;
			playing = false;
			serial++;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, clip);
			}
		}
	}
}
