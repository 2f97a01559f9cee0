// Stand-in for NGUI 3.x event routing (UICamera, UIButtonKeys, NGUITools), written from this game's calls.
using System.Collections.Generic;
using UnityEngine;

// Events reach project scripts through SendMessage: OnClick(), OnSelect(bool), OnKey(KeyCode).
// The first enabled UICamera reads the keyboard each Update while every UICamera has useKeyboard on:
// arrows, Tab and Escape send OnKey to the selected object, Return / KeypadEnter send it OnClick
// (JoystickButton0 too while useController is on everywhere).
public class UICamera : MonoBehaviour
{
	public bool useKeyboard = true;
	public bool useController = true;

	static readonly List<UICamera> list = new List<UICamera>();
	static readonly KeyCode[] navKeys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Tab, KeyCode.Escape };
	static GameObject mSelected;

	public Camera cachedCamera
	{
		get { return GetComponent<Camera>(); }
	}

	public static UICamera eventHandler
	{
		get
		{
			list.RemoveAll(c => c == null);
			return list.Count > 0 ? list[0] : null;
		}
	}

	public static Camera mainCamera
	{
		get
		{
			UICamera c = eventHandler;
			Camera cam = c != null ? c.cachedCamera : null;
			return cam != null ? cam : Camera.main;
		}
	}

	// Setting it sends OnSelect(false) to the old object and OnSelect(true) to the new one.
	public static GameObject selectedObject
	{
		get { return mSelected != null ? mSelected : null; }
		set
		{
			GameObject old = selectedObject;
			if (old == value)
			{
				return;
			}
			mSelected = value;
			Notify(old, "OnSelect", false);
			Notify(value, "OnSelect", true);
		}
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void Click(GameObject go)
	{
		Notify(go, "OnClick", null);
	}

	// Clicks the selected object, as the submit key does.
	public static void Submit()
	{
		Click(selectedObject);
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	void Update()
	{
		if (eventHandler != this || selectedObject == null)
		{
			return;
		}
		bool keyboard = true;
		bool controller = true;
		foreach (UICamera c in list)
		{
			keyboard &= c.useKeyboard;
			controller &= c.useController;
		}
		if (keyboard)
		{
			foreach (KeyCode k in navKeys)
			{
				if (Input.GetKeyDown(k))
				{
					Notify(selectedObject, "OnKey", k);
				}
			}
		}
		if ((keyboard && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))) || (controller && Input.GetKeyDown(KeyCode.JoystickButton0)))
		{
			Submit();
		}
	}
}

// Keyboard navigation between buttons. OnFocus (added by this project) fires when this button gets the selection.
public class UIButtonKeys : MonoBehaviour
{
	public bool startsSelected;
	public UIButtonKeys selectOnClick;
	public UIButtonKeys selectOnUp;
	public UIButtonKeys selectOnDown;
	public UIButtonKeys selectOnLeft;
	public UIButtonKeys selectOnRight;

	public event UIButtonKeyEventHandler OnFocus;

	void OnEnable()
	{
		Start();
	}

	void Start()
	{
		GameObject sel = UICamera.selectedObject;
		if (startsSelected && (sel == null || !sel.activeInHierarchy))
		{
			UICamera.selectedObject = gameObject;
		}
	}

	void OnKey(KeyCode key)
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		switch (key)
		{
			case KeyCode.LeftArrow:
				Select(selectOnLeft);
				break;
			case KeyCode.RightArrow:
				Select(selectOnRight);
				break;
			case KeyCode.UpArrow:
				Select(selectOnUp);
				break;
			case KeyCode.DownArrow:
				Select(selectOnDown);
				break;
			case KeyCode.Tab:
				Select(selectOnRight != null ? selectOnRight : selectOnDown);
				break;
		}
	}

	void OnClick()
	{
		if (enabled)
		{
			Select(selectOnClick);
		}
	}

	void OnSelect(bool isSelected)
	{
		if (isSelected && enabled && OnFocus != null)
		{
			OnFocus(this);
		}
	}

	static void Select(UIButtonKeys target)
	{
		if (target != null && target.gameObject.activeInHierarchy)
		{
			UICamera.selectedObject = target.gameObject;
		}
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform)
		{
			child.gameObject.SetActive(state);
		}
	}
}
