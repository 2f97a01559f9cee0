using UnityEngine;

/// <summary>
/// The world-won window (prefabs.windows.windowVictory), opened by the Victory state or by Defeat
/// with the victory flag set. It goes on to the next world.
/// </summary>
public class GUIWindowVictory : GUIWindow
{
	protected override void Init()
	{
		LinkButtons(BindButton("ButtonContinue", NextWorld));
	}

	/// <summary>
	/// The state that opened the window is popped first: LoadNewWorld ends with a PopState, which
	/// would otherwise enter Victory again and reopen this window.
	/// </summary>
	void NextWorld()
	{
		if (Close())
		{
			Singleton<GameManager>.Instance.stateManager.PopState();
			Singleton<GameManager>.Instance.LoadVictory();
		}
	}
}
