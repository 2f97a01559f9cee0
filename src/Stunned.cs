/*
 * A unit state that plays the idle clip and pins the rigidbody until exit, then restores the
 * constraints saved on entry. Nothing in this class ends the state.
 */
using UnityEngine;

public class Stunned : MonoBehaviour, IGameState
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

    RigidbodyConstraints myConstraints;
    public void OnEnter()
    {
        MyActor.unit.PlayAnimFacing( UnitAnimationClip.IDLE, UnitAnimationClip.IDLE_ATRAS );

        // Saved before being overwritten; OnExit restores exactly this value.
        myConstraints = MyActor.rigidbody.constraints;

        // With gravity on, vertical position stays free so the unit can still fall while stunned.
        // Without gravity, everything is frozen.
        if( MyActor.rigidbody.useGravity )
            MyActor.rigidbody.constraints = 
                RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX 
                | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        else
            MyActor.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    public void OnExit()
    {
        MyActor.rigidbody.constraints = myConstraints;
    }

    public void Update()
    {

    }
}
