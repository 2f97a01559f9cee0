using UnityEngine;

/// <summary>
/// Defines the event when the scene has the effect of a curtain opening.
/// </summary>
public class FadeIn : IGameState
{
    private GameObject curtain;
    private float elapsedTime;

    private const float FADE_TIME = 3.0f;

    public FadeIn()
    {
    }

    public void Initialize(int index)
    {
        // Noting done here for now
    }

    public void OnEnter()
    {
        //create the instance of the curtain to cover the mob screen during loading scene
        curtain = Object.Instantiate(Singleton<GameManager>.Instance.prefabs.blackBackground) as GameObject;
        // Setting parent keeps the world transform, which changes localScale under the GUI panel;
        // the saved scale is put back afterwards.
        Vector3 originalScale = curtain.transform.localScale;
        curtain.transform.parent = GameObject.FindGameObjectWithTag("MainGUIPanel").transform;
        curtain.transform.position = Vector3.zero;
        curtain.transform.localScale = originalScale;

        curtain.GetComponent<UISprite>().color = new Color(0.0f, 0.0f, 0.0f, 1.0f);

        // Fades alpha from 1 to 0 over FADE_TIME. Update pops this state once that time has
        // passed, and OnExit removes the curtain.
        TweenColor.Begin(curtain, FADE_TIME, new Color(0.0f, 0.0f, 0.0f, 0.0f));

        elapsedTime = 0;
    }

    public void OnExit()
    {
        Object.Destroy(curtain);
    }

    public void Update()
    {
        //count time for fade
        elapsedTime += Time.deltaTime;

        //move on after a few seconds
        if (elapsedTime > FADE_TIME)
        {
            Singleton<GameManager>.Instance.stateManager.PopState();
        }
    }
}
