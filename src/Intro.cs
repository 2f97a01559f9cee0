/*
 * Game state that shows the intro window with time stopped. If the interface is visible, it is
 * hidden first and the window appears from the OnGUIHidden callback; otherwise the window appears
 * at once. OnExit unfreezes the target controller's movement, restores time scale 1 and shows the
 * interface again, but only while a player manager exists.
 */
using UnityEngine;

public class Intro : IGameState 
{
	
	public Intro() 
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
            Object.Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowIntro);
            Time.timeScale = 0;
        }
    }

    void HandleOnGUIHidden ()
    {
        // Removing itself keeps a later hide of the interface from spawning another window.
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden -= HandleOnGUIHidden;
        
        Object.Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowIntro);
        Time.timeScale = 0;
    }
    
    public void OnExit() 
    {
        if (Singleton<GameManager>.Instance.GetPlayerManager() != null)
        {
            Singleton<GameManager>.Instance.GetTargetController().UnFreezeMovement();
            Time.timeScale = 1;
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.ShowInterface();
        }
    }
    
    public void Update() 
    {
        // nothing
    }
}
