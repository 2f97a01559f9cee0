// Stand-in for NGUI 3.x tweens (UITweener, TweenColor, TweenAlpha), written from this game's calls.
using UnityEngine;

// Moves its factor between 0 and 1 over duration seconds of unscaled time, forward or in reverse,
// and switches itself off at the end (NGUI's Once style).
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor;
	int mDirection = 1;

	void Update()
	{
		mFactor += (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * mDirection;
		if (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			return;
		}
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1;
		comp.enabled = true;
		return comp;
	}
}

// Tweens the color of the UIWidget on its object.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color : Color.white;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				w.color = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

// Tweens the alpha of the UIRect (widget or panel) on its object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIRect r = GetComponent<UIRect>();
			return r != null ? r.alpha : 1f;
		}
		set
		{
			UIRect r = GetComponent<UIRect>();
			if (r != null)
			{
				r.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}
}
