/*
 * First game state: when the game manager's startSandbox flag is set it starts the teaser,
 * otherwise it spawns the main menu window; it keeps no fields.
 */
using UnityEngine;

public class Initial : IGameState 
{
    #region IGameState implementation
    public Initial() 
    {
        // nothing
    }

    public void Initialize(int index)
    {
        // nothing
    }
    
    public void OnEnter() 
    {
        if (Singleton<GameManager>.Instance.startSandbox)
        {
            Singleton<GameManager>.Instance.StartTeaser();
        }
        else
        {
            Object.Instantiate(Singleton<GameManager>.Instance.prefabs.windows.windowMainMenu);
        }
    }

    public void OnExit() 
    {
        // nothing
    }
    
    public void Update() 
    {
        // nothing
    }
    #endregion
}
