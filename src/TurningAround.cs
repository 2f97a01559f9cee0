/*
 * A unit state that freezes the rigidbody and plays the turn clip, then pops itself when the clip
 * completes. OnExit restores the constraints and advances the vertical facing: None becomes Front,
 * Front becomes Back, and Back is left unchanged.
 */
using UnityEngine;

public class TurningAround : MonoBehaviour, IGameState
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

    RigidbodyConstraints savedConstraints;

    public void OnEnter()
    {
        // Saved so OnExit can restore the constraints the unit had before the turn.
        savedConstraints = rigidbody.constraints;
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;

        MyActor.unit.animationManager.OnAnimationCompleted += AnimationCompleted;

        MyActor.unit.PlayAnimFacing( UnitAnimationClip.DA_VUELTA, UnitAnimationClip.DA_VUELTA_ATRAS );
    }

    private void AnimationCompleted()
    {
        // The handler stays subscribed after popping until OnExit removes it. This check keeps a
        // completion from popping another state.
        if( MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.turningAround )
            MyActor.unit.PopState();
    }

    public void OnExit()
    {
        MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
        rigidbody.constraints = savedConstraints;

        if( myActor.unit.verticalFacing == VerticalFacingDirection.None )
            myActor.unit.SetVerticalFacing( VerticalFacingDirection.Front );
        else if( myActor.unit.verticalFacing == VerticalFacingDirection.Front )
            myActor.unit.SetVerticalFacing( VerticalFacingDirection.Back );
    }

    public void Update()
    {
        
    }
}
