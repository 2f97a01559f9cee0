using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the NGUI pop-up windows. Start runs Init, where a window wires the GUIButtons among its
/// children by their GameObject names.
/// </summary>
public class GUIWindow : MonoBehaviour
{
	// The button selected when the window starts and whenever it is shown again (after a sub-window
	// such as WindowConfig hid it).
	protected GameObject firstButton;

	public virtual void Start()
	{
		// The window goes under the shared GUI panel, keeping its own scale, as WindowMarket does.
		GameObject panel = GameObject.FindGameObjectWithTag("MainGUIPanel");
		if (panel != null)
		{
			Vector3 localScale = transform.localScale;
			transform.parent = panel.transform;
			transform.position = Vector3.zero;
			transform.localScale = localScale;
		}
		Init();
	}

	protected virtual void Init()
	{
	}

	protected virtual void OnEnable()
	{
		if (firstButton != null && firstButton.activeInHierarchy)
		{
			UICamera.selectedObject = firstButton;
		}
	}

	/// <summary>
	/// The child (at any depth, inactive ones included) with the given name, or null.
	/// </summary>
	protected GameObject FindButton(string buttonName)
	{
		foreach (Transform child in GetComponentsInChildren<Transform>(true))
		{
			if (child.name == buttonName)
			{
				return child.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Subscribes handler to the GUIButton on the named child; returns that child, or null.
	/// </summary>
	protected GameObject BindButton(string buttonName, VoidEventHandler handler)
	{
		GameObject button = FindButton(buttonName);
		GUIButton guiButton = button != null ? button.GetComponent<GUIButton>() : null;
		if (guiButton == null)
		{
			Debug.LogWarning(name + ": no GUIButton called " + buttonName);
			return button;
		}
		guiButton.OnGUIButtonClicked += handler;
		return button;
	}

	/// <summary>
	/// Links the active buttons that have UIButtonKeys into a vertical ring, in the given order,
	/// and selects the first one.
	/// </summary>
	protected void LinkButtons(params GameObject[] buttons)
	{
		List<UIButtonKeys> keys = new List<UIButtonKeys>();
		foreach (GameObject button in buttons)
		{
			UIButtonKeys key = button != null && button.activeSelf ? button.GetComponent<UIButtonKeys>() : null;
			if (key != null)
			{
				keys.Add(key);
			}
		}
		for (int i = 0; i < keys.Count; i++)
		{
			UIButtonKeys next = keys[(i + 1) % keys.Count];
			keys[i].selectOnDown = next;
			next.selectOnUp = keys[i];
		}
		firstButton = keys.Count > 0 ? keys[0].gameObject : null;
		OnEnable();
	}

	/// <summary>
	/// Destroys the window and returns true, unless the player's interface is fading or not yet built
	/// (it is built a frame after the player): a state change then would start a second fade. With
	/// no player (main menu) the window always closes.
	/// </summary>
	protected bool Close()
	{
		PlayerManager playerManager = Singleton<GameManager>.Instance.GetPlayerManager();
		if (playerManager != null && playerManager.myGUIManager != null
			&& (playerManager.myGUIManager.GetPlayerGUIInstance() == null || playerManager.myGUIManager.isFading))
		{
			return false;
		}
		Destroy(gameObject);
		return true;
	}

	/// <summary>
	/// Pops the state that opened the window (Intro, Pause), which shows the interface again.
	/// </summary>
	protected void Resume()
	{
		if (Close())
		{
			Singleton<GameManager>.Instance.stateManager.PopState();
		}
	}

	/// <summary>
	/// The retry routine replaces the state stack (Pause or Defeat included) with the action phase.
	/// </summary>
	protected void Retry()
	{
		if (Close())
		{
			Singleton<GameManager>.Instance.QuickRetryGame();
		}
	}

	protected void MainMenu()
	{
		if (Close())
		{
			Singleton<GameManager>.Instance.LoadBackToMainMenu();
		}
	}

	/// <summary>
	/// WindowConfig hides the window that opened it while it is open and shows it again when it closes.
	/// </summary>
	protected void OpenConfig()
	{
		Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowConfig);
	}
}
