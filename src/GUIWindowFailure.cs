using UnityEngine;

/// <summary>
/// The game-over window (prefabs.windows.windowFailure), opened by the Defeat state: retry from
/// the first world, or back to the main menu.
/// </summary>
public class GUIWindowFailure : GUIWindow
{
	protected override void Init()
	{
		LinkButtons(
			BindButton("ButtonRetry", Retry),
			BindButton("ButtonMainMenu", MainMenu));
	}

	/// <summary>
	/// The retry routine replaces the state stack (Defeat included) with the action phase.
	/// </summary>
	void Retry()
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
