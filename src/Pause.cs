/*
 * Pause game state. Entry tones the music down and hides the interface. The OnGUIHidden handler
 * then unsubscribes itself, spawns the pause window and sets time scale to 0. OnExit restores time
 * scale 1 and shows the interface only when both the player manager and its GUI manager still
 * exist.
 */
using UnityEngine;

public class Pause : IGameState 
{
	
	public Pause() 
	{
		// nothing
	}

	public void Initialize(int index)
	{
		// nothing
	}
	
    public void OnEnter() 
    {
        Singleton<SoundManager>.Instance.ToneDownMusic();
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden += HandleOnGUIHidden;
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.HideInterface();
    }

    void HandleOnGUIHidden ()
    {
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.OnGUIHidden -= HandleOnGUIHidden;
        
        Object.Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowPause);
        Time.timeScale = 0;
    }
    
    public void OnExit() 
    {
        if (Singleton<GameManager>.Instance.GetPlayerManager() != null
            && Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager != null)
        {
            Time.timeScale = 1;
            Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.ShowInterface();
        }
    }
    
    public void Update() 
    {
        // nothing
    }
}
