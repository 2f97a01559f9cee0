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
}
