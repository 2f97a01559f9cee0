using UnityEngine;

/// <summary>
/// The help window (prefabs.windows.windowHelp). Its ButtonClose carries a GUIButtonCloseSubWindow
/// pointing at this window; the Pause key closes it too. Like WindowConfig, it hides the main menu
/// or pause window while open.
/// </summary>
public class GUIWindowHelp : GUIWindow
{
	private GUIWindowPause pauseWindow;
	private GUIWindowMainMenu mainMenuWindow;

	void Awake()
	{
		pauseWindow = FindObjectOfType(typeof(GUIWindowPause)) as GUIWindowPause;
		if (pauseWindow != null)
		{
			pauseWindow.gameObject.SetActive(false);
		}
		mainMenuWindow = FindObjectOfType(typeof(GUIWindowMainMenu)) as GUIWindowMainMenu;
		if (mainMenuWindow != null)
		{
			mainMenuWindow.gameObject.SetActive(false);
		}
	}

	protected override void Init()
	{
		LinkButtons(FindButton("ButtonClose"));
	}

	void Update()
	{
		if (cInput.GetButtonDown("Pause"))
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (pauseWindow != null)
		{
			pauseWindow.gameObject.SetActive(true);
		}
		if (mainMenuWindow != null)
		{
			mainMenuWindow.gameObject.SetActive(true);
		}
	}
}
