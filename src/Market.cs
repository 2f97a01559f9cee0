/*
 * Game state that opens the market window. Entry always hides the interface and waits for
 * OnGUIHidden, whose handler unsubscribes itself, spawns the window and sets time scale to 0.
 * Unlike Intro, it does not first check whether the interface is shown. OnExit restores time scale
 * 1 and shows the interface.
 */
using UnityEngine;

public class Market : IGameState 
{

    public Market() 
    {
        // nothing
    }

    public void Initialize(int index)
    {
        // nothing
    }
    
    public void OnEnter()
    {
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden += HandleOnGUIHidden;
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.HideInterface();
    }

    void HandleOnGUIHidden ()
    {
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden -= HandleOnGUIHidden;
        
        Object.Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowMarket);
        Time.timeScale = 0;
    }

    public void OnExit() 
    {
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.ShowInterface();
    }
    
    public void Update() 
    {
        // nothing
    }
}
