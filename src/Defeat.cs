/*
 * End-of-level state. It shows the victory window or the failure window, chosen by the player
 * manager's victory state, and pauses time by setting timeScale to zero. If the GUI is showing, it
 * first hides the GUI and waits for the OnGUIHidden event before showing the window. OnExit sets
 * time back to normal speed and shows the interface again.
 */
using UnityEngine;

/// <summary>
/// Defines the event when the player loses.
/// </summary>
public class Defeat : IGameState
{
    public Defeat()
    {
    }

    public void Initialize(int attackIndex)
    {
        // Noting done here for now
    }

    public void OnEnter()
    {
        if (Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.IsGUIShown())
        {
            // The handler is attached before HideInterface runs, so the event is caught even if
            // hiding raises it at once.
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden += HandleOnGUIHidden;
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.HideInterface();
        }
        else
        {
            GameObject victoryWindow = null;
            if (Singleton<GameManager>.Instance.GetPlayerManager().GetVictoryState())
            {
                victoryWindow = Singleton<GameManager>.Instance.prefabs.windows.windowVictory;
            }
            else
            {
                victoryWindow = Singleton<GameManager>.Instance.prefabs.windows.windowFailure;
            }
            Object.Instantiate(victoryWindow);
            // Pausing stops time-scaled updates until OnExit sets the scale back to 1.
            Time.timeScale = 0.0f;
        }   
    }

    void HandleOnGUIHidden() {
        // The handler detaches itself, so it runs once for each time the GUI is hidden.
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden -= HandleOnGUIHidden;

        GameObject victoryWindow = null;
        if (Singleton<GameManager>.Instance.GetPlayerManager().GetVictoryState())
        {
            victoryWindow = Singleton<GameManager>.Instance.prefabs.windows.windowVictory;
        }
        else
        {
            victoryWindow = Singleton<GameManager>.Instance.prefabs.windows.windowFailure;
        }
        Object.Instantiate(victoryWindow);
        Time.timeScale = 0.0f;
    }

    public void OnExit()
    {
        // Time and the interface are restored only when a player manager still exists.
        if (Singleton<GameManager>.Instance.GetPlayerManager() != null)
        {
            Time.timeScale = 1.0f;
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.ShowInterface();
        }
    }

    public void Update()
    {
        // Do nothing for now
    }
}
