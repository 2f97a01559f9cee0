// Stand-in for NGUI 3.x widgets and layout (UIRect, UIWidget, UILabel, UISprite, UIPanel, UIAtlas, UIAnchor, UIGrid, UIScrollView, SpringPanel, UIButtonOffset), written from this game's calls: they store what is set.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// Not clamped: fade loops read it back past 0 and 1.
	public abstract float alpha { get; set; }

	// The nearest UIRect on an ancestor.
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null)
				{
					return r;
				}
			}
			return null;
		}
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIPanel : UIRect
{
	[SerializeField]
	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; }
	}
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

public class UIScrollView : MonoBehaviour
{
}

// Lays out its active children in cells, row by row (maxPerLine 0 = one row), at Start and on the
// Update after repositionNow is set.
public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

// Springs its object's localPosition to target on unscaled time, then switches itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 pos = transform.localPosition;
		float f = 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
		pos = new Vector3(pos.x + (target.x - pos.x) * f, pos.y + (target.y - pos.y) * f, pos.z + (target.z - pos.z) * f);
		if ((target - pos).sqrMagnitude < 0.0001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}

// Offsets its target while hovered or selected. Reset() (public in this project) takes the target's
// current position as the rest position again, after a UIGrid moved it.
public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	Vector3 mPos;
	bool mStarted;
	bool mOffset;

	void Start()
	{
		if (!mStarted)
		{
			Reset();
		}
	}

	public void Reset()
	{
		mStarted = true;
		if (tweenTarget == null)
		{
			tweenTarget = transform;
		}
		mPos = tweenTarget.localPosition;
		mOffset = false;
	}

	void OnHover(bool isOver)
	{
		Start();
		if (isOver != mOffset)
		{
			mOffset = isOver;
			tweenTarget.localPosition = isOver ? mPos + hover : mPos;
		}
	}

	void OnSelect(bool isSelected)
	{
		OnHover(isSelected);
	}
}
