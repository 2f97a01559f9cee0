using UnityEngine;
using System.Collections;

/// <summary>
/// The main menu (prefabs.windows.windowMainMenu), opened by the Initial state. Continue is shown
/// only once a game has been started.
/// </summary>
public class GUIWindowMainMenu : GUIWindow
{
	// In menu order, Continue first.
	private GameObject[] buttons;

	protected override void Init()
	{
		buttons = new GameObject[] { BindButton("ButtonContinue", Continue), BindButton("ButtonNewGame", NewGame),
			BindButton("ButtonErase", EraseProgress), BindButton("ButtonConfig", OpenConfig), BindButton("ButtonHelp", OpenHelp),
			BindButton("ButtonQuit", Quit) };
		Refresh();
	}

	/// <summary>
	/// Continue is shown only with a started game; the first shown button is selected.
	/// </summary>
	void Refresh()
	{
		NGUITools.SetActive(buttons[0], Singleton<GameManager>.Instance.HasGameStarted());
		LinkButtons(buttons);
	}

	void NewGame()
	{
		Destroy(gameObject);
		Singleton<GameManager>.Instance.StartTeaser();
	}

	/// <summary>
	/// GameManager.Continue is InstantiatePlayer and LoadMobInfo and leaves the state stack alone.
	/// Here the saved world loads between the two, as on a world change: the player and its HUD
	/// come first and outlive the load (a world's bosses read the HUD while it is built); the saved
	/// mob comes after (its units' prefabs are the world's). It runs on the GameManager, which
	/// outlives this window.
	/// </summary>
	void Continue()
	{
		Destroy(gameObject);
		Singleton<GameManager>.Instance.StartCoroutine(ContinueCoroutine());
	}

	static IEnumerator ContinueCoroutine()
	{
		GameManager game = Singleton<GameManager>.Instance;
		Time.timeScale = 1.0f;
		Application.LoadLevelAdditive("Loading");
		yield return null;
		game.InstantiatePlayer();
		AsyncOperation async = Application.LoadLevelAsync(game.GetCurrentWorldSceneName());
		float loadingTime = 0.0f;
		do
		{
			loadingTime += Time.deltaTime;
			yield return null;
		}
		while (!async.isDone || loadingTime < 2.0f);

		DestroyImmediate(GameObject.FindGameObjectWithTag("Loading"));
		game.LoadMobInfo();
		game.stateManager.SetState(game.gameStates.actionPhase);
		if (game.OnWorldLoaded != null)
		{
			game.OnWorldLoaded();
		}
	}

	void EraseProgress()
	{
		Singleton<GameManager>.Instance.HardReset();
		Refresh();
	}

	void OpenHelp()
	{
		Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowHelp);
	}

	void Quit()
	{
		Application.Quit();
	}
}
