/*
 * A unit state for a special attack. Entering freezes the rigidbody, subscribes to animation
 * events and plays the clip for the attack index set by Initialize, so Initialize must run before
 * OnEnter. The first non-sound animation event launches the attack. Completion reports the attack
 * finished and pops the state. OnExit unsubscribes and restores the saved constraints.
 */
using UnityEngine;

public class SpecialAttacking : MonoBehaviour, IGameState
{
    private Actor myActor;
    private Actor MyActor
    {
        get
        {
            // Lazy lookup covers state calls that arrive before Awake.
            if( myActor == null ) myActor = GetComponent<Actor>();
            return myActor;
        }
        set
        {
            myActor = value;
        }
    }

    private RigidbodyConstraints savedConstraints;
    private int myAttackIndex;

    public void Initialize( int attackIndex )
    {
        myAttackIndex = attackIndex;
    }

    private void Awake()
    {
        MyActor = GetComponent<Actor>();
    }

    public void OnEnter()
    {
        savedConstraints = rigidbody.constraints;
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        MyActor.unit.animationManager.OnAnimationTrigger += AnimationTrigger;
        MyActor.unit.animationManager.OnAnimationCompleted += AnimationCompleted;

        // Only indices 0 and 1 play a clip; any other index plays no new clip.
        if( myAttackIndex == 0 )
            MyActor.unit.PlayAnimFacing( UnitAnimationClip.ATACA_ESPECIAL, UnitAnimationClip.ATACA_ESPECIAL_ATRAS );
        else if( myAttackIndex == 1 )
            MyActor.unit.PlayAnimFacing( UnitAnimationClip.ATACA_ESPECIAL_DOS, UnitAnimationClip.ATACA_ESPECIAL_DOS_ATRAS );
    }

    public void Update()
    {
    }

    public void OnExit()
    {
        MyActor.unit.animationManager.OnAnimationTrigger -= AnimationTrigger;
        MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
        rigidbody.constraints = savedConstraints;
    }

    private void AnimationTrigger( int clipID, int currentFrame, string eventInfo )
    {
        if( eventInfo != "sound" )
        {
            // Unsubscribing first means only the first non-sound event launches the attack.
            MyActor.unit.animationManager.OnAnimationTrigger -= AnimationTrigger;
            MyActor.unit.SpecialAttack( myAttackIndex );
        }
    }

    private void AnimationCompleted()
    {
        MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
        MyActor.unit.mySpecialAttackFinished( myAttackIndex );

        // Popped only while this is still the current state, so a state pushed on top is not
        // removed.
        if( MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.specialAttacking )
            MyActor.unit.PopState();
    }
}
