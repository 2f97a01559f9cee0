using UnityEngine;

/// <summary>
/// The pause menu (prefabs.windows.windowPause), opened by the Pause state once the interface is
/// hidden. The Pause key resumes as well.
/// </summary>
public class GUIWindowPause : GUIWindow
{
	protected override void Init()
	{
		LinkButtons(
			BindButton("ButtonResume", Resume),
			BindButton("ButtonConfig", OpenConfig),
			BindButton("ButtonRestart", Restart),
			BindButton("ButtonMainMenu", MainMenu));
	}

	void Update()
	{
		if (cInput.GetButtonDown("Pause"))
		{
			Resume();
		}
	}

	/// <summary>
	/// Popping Pause sets the time scale back to 1 and shows the interface again.
	/// </summary>
	void Resume()
	{
		if (!IsGUIReady())
		{
			return;
		}
		Destroy(gameObject);
		Singleton<GameManager>.Instance.stateManager.PopState();
	}

	void OpenConfig()
	{
		// WindowConfig hides this window while it is open and shows it again when it closes.
		Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowConfig);
	}

	/// <summary>
	/// The retry routine clears the state stack itself (Pause included) once the level is loaded.
	/// </summary>
	void Restart()
	{
		if (!IsGUIReady())
		{
			return;
		}
		Destroy(gameObject);
		Singleton<GameManager>.Instance.QuickRetryGame();
	}

	void MainMenu()
	{
		if (!IsGUIReady())
		{
			return;
		}
		Destroy(gameObject);
		Singleton<GameManager>.Instance.LoadBackToMainMenu();
	}
}
