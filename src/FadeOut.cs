/*
 * Screen-fade game state that is not tied to an actor. Entry hides the player's interface, spawns
 * a black sprite under the main GUI panel, makes it transparent and tweens it to opaque over four
 * seconds. Update pops the state once the fade and WAIT_AFTER_FINISH have passed, and OnExit
 * destroys the sprite.
 */
using UnityEngine;

public class FadeOut : IGameState 
{
    private const float WAIT_AFTER_FINISH = 0.5f;
    
    private GameObject curtain;
    private float elapsedTime = 0.0f;

    public FadeOut() 
    {
        // nothing
    }

    public void Initialize(int index)
    {
        // nothing
    }
    
    public void OnEnter() 
    {
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.HideInterface();
        
        curtain = Object.Instantiate (Singleton<GameManager>.Instance.prefabs.blackBackground) as GameObject;
        // Kept so the scale can be written back after reparenting, because changing the parent
        // keeps world scale and alters the local scale.
        Vector3 blackCurtainScale = curtain.transform.localScale;
        
        // must convert it to the parent panel
        curtain.transform.parent = GameObject.FindGameObjectWithTag("MainGUIPanel").transform;
        curtain.transform.position = Vector3.zero;
        curtain.transform.localScale = blackCurtainScale;

        curtain.GetComponent<UISprite>().color = new Color(0,0,0,0);
        
        TweenColor.Begin(curtain, 4.0f, new Color(0,0,0,1));
        elapsedTime = 0.0f;
    }

    public void OnExit() 
    {
        GameObject.Destroy(curtain);
    }
    
    public void Update() 
    {
        elapsedTime += Time.deltaTime;
        // A 4 second tween plus the 0.5 wait means the pop happens on the first frame after 4.5
        // seconds of scaled time.
        if (elapsedTime > 4+WAIT_AFTER_FINISH)
        {
            Singleton<GameManager>.Instance.stateManager.PopState();
        }
    }
}
