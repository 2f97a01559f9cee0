/*
 * Game state for active play. On entry it moves the scene's audio listener onto the target
 * controller and tones up the music. While active it sums frame time, and on exit it reports that
 * total to StatsManager.
 */
using UnityEngine;

public class ActionPhase : IGameState
{
    float worldTime;

    public ActionPhase()
    {
    }

    public void Initialize(int index)
    {
        // Noting done here for now
    }

    public void OnEnter()
    {
        if (Singleton<GameManager>.Instance.GetCameraController() != null)
        {
            //Switch the listener positin to already existing target controller
            Object.DestroyImmediate(Object.FindObjectOfType(typeof(AudioListener)));
            Singleton<GameManager>.Instance.GetTargetController().gameObject.AddComponent<AudioListener>();
        }

        if (Singleton<SoundManager>.Instance)
        {
            Singleton<SoundManager>.Instance.ToneUpMusic();
        }
    }

    public void OnExit()
    {
        Singleton<StatsManager>.Instance.ElapsedTime(worldTime);
        // The counter is cleared after reporting, so each entry into this state reports only its
        // own stretch of time.
        worldTime = 0f;
    }

    public void Update()
    {
        worldTime += Time.deltaTime;
    }
}
