/*
 * Game state that shows the victory window with time stopped. When the interface is visible, it is
 * hidden first and the window is spawned from the OnGUIHidden callback; otherwise it is spawned
 * straight away with time scale 0. OnExit restores time scale 1 and shows the interface only while
 * a player manager exists.
 */
using UnityEngine;

public class Victory : IGameState 
{

    #region IGameState implementation
    public Victory() 
    {
        // nothing
    }

    public void Initialize(int index)
    {
        // nothing
    }
    
    public void OnEnter() 
    {
        if (Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.IsGUIShown())
        {
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden += HandleOnGUIHidden;
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.HideInterface();
        }
        else
        {
            Object.Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowVictory);
            Time.timeScale = 0;
        }
    }

    void HandleOnGUIHidden ()
    {
        // Removing itself keeps a later hide of the interface from spawning a second window.
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden -= HandleOnGUIHidden;
        
        Object.Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowVictory);
        Time.timeScale = 0;
    }
    
    public void OnExit() 
    {
        if (Singleton<GameManager>.Instance.GetPlayerManager() != null)
        {
            Time.timeScale = 1;
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.ShowInterface();
        }
    }
    
    public void Update() 
    {
        // nothing
    }
    #endregion
}
