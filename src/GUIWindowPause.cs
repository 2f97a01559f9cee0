using UnityEngine;

/// <summary>
/// The pause menu (prefabs.windows.windowPause), opened by the Pause state once the interface is
/// hidden. The Pause key resumes as well; popping Pause sets the time scale back to 1.
/// </summary>
public class GUIWindowPause : GUIWindow
{
	protected override void Init()
	{
		LinkButtons(
			BindButton("ButtonResume", Resume),
			BindButton("ButtonConfig", OpenConfig),
			BindButton("ButtonRestart", Retry),
			BindButton("ButtonMainMenu", MainMenu));
	}

	void Update()
	{
		if (cInput.GetButtonDown("Pause"))
		{
			Resume();
		}
	}
}
