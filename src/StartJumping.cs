/*
 * A unit state that plays the jump clip. On the first animation event other than a sound event, it
 * calls the unit's jump and stops listening. Nothing in this class pops the state, and OnExit
 * removes the handler if no event came.
 */
using UnityEngine;

public class StartJumping : MonoBehaviour, IGameState
{
    private Actor myActor;
    private Actor MyActor
    {
        get 
        {
            if( myActor == null ) myActor = GetComponent<Actor>();
            return myActor;
        }
        set
        {
            myActor = value;
        }
    }

    public void Initialize( int index )
    {
        
    }

    public void Update()
    {

    }

    private void Awake()
    {
        myActor = GetComponent<Actor>();
    }

    public void OnEnter()
    {
        MyActor.unit.animationManager.OnAnimationTrigger += AnimationTrigger;
        MyActor.unit.PlayAnim(UnitAnimationClip.SALTA, 0);
    }

    public void OnExit()
    {
        MyActor.unit.animationManager.OnAnimationTrigger -= AnimationTrigger;
    }

    void AnimationTrigger( int clipID, int currentFrame, string eventInfo )
    {
        if( eventInfo != "sound" )
        {
            // Removed before jumping, so a second event in the same clip cannot jump twice.
            MyActor.unit.animationManager.OnAnimationTrigger -= AnimationTrigger;
            MyActor.unit.PerformJump();
        }
    }
}
