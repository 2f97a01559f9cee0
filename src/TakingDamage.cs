/*
 * A unit state that plays the hurt clip once and pops itself when the clip completes. If this
 * actor is the one the mob is chasing, entering also asks the target controller to decrease speed.
 */
using UnityEngine;

public class TakingDamage : MonoBehaviour, IGameState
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

    private void Awake()
    {
        MyActor = GetComponent<Actor>();
    }

    public void OnEnter()
    {
        MyActor.unit.PlayAnim(UnitAnimationClip.RECIBE_DANIO, 0);
        MyActor.unit.animationManager.OnAnimationCompleted += AnimationCompleted;

        if( Singleton<GameManager>.Instance.GetMob() != null && Singleton<GameManager>.Instance.GetMob().GetChaseeActor() == MyActor )
                Singleton<GameManager>.Instance.GetTargetController().DecreaseSpeed();
    }

    public void OnExit()
    {
        MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
    }

    public void Update()
    {

    }

    private void AnimationCompleted()
    {
        MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;

        // Popped only if this is still the current state, so a state pushed on top during the clip
        // is left alone. The handler is removed first, so a later completion cannot pop again.
        if( MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.takingDamage )
            MyActor.unit.PopState();
    }
}
