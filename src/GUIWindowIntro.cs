using UnityEngine;

/// <summary>
/// The world intro (prefabs.windows.windowIntro), opened by the Intro state with time frozen.
/// Closing it pops Intro, which unfreezes the leader, time and the interface.
/// </summary>
public class GUIWindowIntro : GUIWindow
{
	protected override void Init()
	{
		LinkButtons(BindButton("ButtonStart", Close));
	}

	void Close()
	{
		// The interface is built a frame after the player; popping before that would show a GUI
		// that does not exist yet.
		if (!IsGUIReady())
		{
			return;
		}
		Destroy(gameObject);
		Singleton<GameManager>.Instance.stateManager.PopState();
	}
}
