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
	/// The stack is set back to the action phase first: LoadNewWorld ends with a PopState, which
	/// would otherwise enter Victory again, or the FadeOut left under it, and hide the interface.
	/// </summary>
	void NextWorld()
	{
		if (Close())
		{
			Singleton<GameManager>.Instance.stateManager.SetState(Singleton<GameManager>.Instance.gameStates.actionPhase);
			Singleton<GameManager>.Instance.LoadVictory();
		}
	}
}
