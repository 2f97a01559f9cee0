/*
 * Drives several tk2d sprite animators as one group, so that playing, pausing, resuming and speed
 * changes reach all of them, and re-raises their completion and frame-trigger callbacks as this
 * class's own events. The constructor copies the array and hooks each animator's callbacks.
 * PlayAnim records the clip it starts in currentTk2dClip, which GetCurrentTk2dClip and
 * ResetCurrentAnimFPS then depend on. Trigger registration and clip-id lookup use the first
 * animator only.
 */
using UnityEngine;

public class AnimationManager
{
    public event AnimationCompleteEventHandler OnAnimationCompleted;
    public event AnimationTriggerEventHandler OnAnimationTrigger;

    tk2dSpriteAnimationClip currentTk2dClip;

    tk2dSpriteAnimator[] spriteAnimators;

    public float fpsModifier = 1;

    public AnimationManager(tk2dSpriteAnimator[] spriteAnimators)
    {
        this.spriteAnimators = new tk2dSpriteAnimator[spriteAnimators.Length];
        for (int i = 0; i < spriteAnimators.Length; i++)
        {
            this.spriteAnimators[i] = spriteAnimators[i];
            // Plain assignment replaces any callback the animator already had rather than adding
            // to it.
            this.spriteAnimators[i].AnimationCompleted = AnimationCompleteDelegate;
            this.spriteAnimators[i].AnimationEventTriggered = AnimationEventDelegate;
        }
    }

    public void RegisterTrigger(int clipID, int frameID, string eventInfo)
    {
        // A flagged frame makes tk2d call AnimationEventDelegate, which passes eventInfo on
        // through OnAnimationTrigger.
        spriteAnimators[0].GetClipById(clipID).frames[frameID].triggerEvent = true;
        spriteAnimators[0].GetClipById(clipID).frames[frameID].eventInfo = eventInfo;
    }

    public void PlayAnim(UnitAnimationClip animDataPair, int startFrame = 0)
    {
        for (int i = 0; i < spriteAnimators.Length; i++)
        {
            // Null animators and animators without the named clip are skipped, so currentTk2dClip
            // ends up as the clip of the last animator that has it.
            if (spriteAnimators[i] != null && spriteAnimators[i].GetClipIdByName(animDataPair.clip) != -1)
            {
                currentTk2dClip = spriteAnimators[i].GetClipByName(animDataPair.clip);

                // The start frame becomes seconds at a fixed 1/5: frame 10 starts 2 s in. Speed is
                // clip fps × fpsModifier, so 12 fps × 1.5 = 18.
                spriteAnimators[i].Play(currentTk2dClip, startFrame * (1.0f / 5.0f), currentTk2dClip.fps * fpsModifier);
            }
        }
    }

    public tk2dSpriteAnimationClip GetCurrentTk2dClip()
    {
        return currentTk2dClip;
    }

    public void ResetCurrentAnimFPS()
    {
        for (int i = 0; i < spriteAnimators.Length; i++)
        {
            // Restarts the current clip at each animator's own time with clip fps × fpsModifier,
            // discarding SetClipFPS changes; PlayAnim must have run first.
            spriteAnimators[i].Play(currentTk2dClip, spriteAnimators[i].ClipTimeSeconds, currentTk2dClip.fps * fpsModifier);
        }
    }

    public void SetClipFPS(float speedModification)
    {
        for (int i = 0; i < spriteAnimators.Length; i++)
        {
            // Factors compound: calling with 2 twice gives 4× speed.
            spriteAnimators[i].ClipFps *= speedModification;
        }
    }

    private void  AnimationCompleteDelegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        if (OnAnimationCompleted != null)
        {
            OnAnimationCompleted();
        }
    }

    private void AnimationEventDelegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int currentFrame)
    {
        if (OnAnimationTrigger != null)
        {
            OnAnimationTrigger(animator.GetClipIdByName(clip.name), currentFrame, clip.frames[currentFrame].eventInfo);
        }
    }

    public int GetClipIdByName(string clipName)
    {
        if (spriteAnimators[0] != null)
        {
            return spriteAnimators[0].GetClipIdByName(clipName);
        }

        return -1;
    }

    public void Pause()
    {
        for (int i = 0; i < spriteAnimators.Length; i++)
        {
            spriteAnimators[i].Pause();
        }
    }

    public void Resume()
    {
        for (int i = 0; i < spriteAnimators.Length; i++)
        {
            spriteAnimators[i].Resume();
        }
    }
}
