/*
 * Game state with empty entry, exit and update; pushing it changes only which state the state
 * manager holds as current.
 */
using UnityEngine;

public class Loading : IGameState 
{
    
    #region IGameState implementation
    public Loading() 
    {
        // nothing
    }

    public void Initialize(int index)
    {
        // nothing
    }
    
    public void OnEnter() 
    {
        // nothing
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
