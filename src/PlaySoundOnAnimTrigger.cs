/*
 * This component plays a one-shot sound when its Unit's animation reaches a chosen frame of a
 * chosen clip. Start registers that clip and frame as a trigger tagged "sound". The handler
 * ignores any other clip, frame or tag, and it does nothing when no clip is assigned.
 */
using UnityEngine;

public class PlaySoundOnAnimTrigger : MonoBehaviour
{
    public AudioClip soundObject;
    public int frameID;
    public int clipID;
    
    void Start()
    {
        GetComponent<Unit>().animationManager.RegisterTrigger(clipID, frameID, "sound");
        GetComponent<Unit>().animationManager.OnAnimationTrigger += new AnimationTriggerEventHandler(HandleOnAnimationTrigger);
    }

    void HandleOnAnimationTrigger(int clipID, int currentFrame, string eventInfo)
    {
        if (clipID == this.clipID && frameID == currentFrame && eventInfo == "sound" && soundObject != null)
        {
            // A temporary AudioSource is added for each play and destroyed after the clip's
            // length, so sounds that overlap do not cut each other off.
            AudioSource source = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
            source.loop = false;
            source.PlayOneShot(soundObject);
            Destroy(source, soundObject.length);
        }
    }
}
