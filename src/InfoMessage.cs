/*
 * Game state that freezes time on entry (timeScale 0) and sets timeScale back to 1 on exit.
 */
using UnityEngine;

public class InfoMessage : IGameState
{
    public InfoMessage()
    {

    }

    public void Initialize(int attackIndex)
    {
        

    }

    public void OnEnter()
    {
        Time.timeScale = 0;
    }

    public void OnExit()
    {
        Time.timeScale = 1;
    }

    public void Update()
    {
        
    }
}
