/*
 * Actor state that freezes the unit in place. Entry plays the facing-dependent DORADO clip, pauses
 * the animation manager, saves the rigidbody constraints and locks the body. OnExit plays the
 * facing-dependent IDLE clip, resumes animation and restores the saved constraints.
 */
using UnityEngine;

/// <summary>
/// Paralyzed.
/// 
/// This is for forced pauses of animations, when the actions are not coded but are
/// played by animation
/// </summary>
public class Paralyzed: MonoBehaviour, IGameState
{
	private Actor myActor;
    RigidbodyConstraints myConstraints;

    private Actor MyActor
    {
        get
        {
            if (myActor == null)
            {
                myActor = GetComponent<Actor>();
            }
            return myActor;
        }
        set
        {
            myActor = value;
        }
    }
    
    public Paralyzed()
    {
        // nothing
    }

    public void Initialize(int index)
    {
        // nothing
    }
    
	private void Awake ()
    {
        MyActor = GetComponent<Actor>();
    }
    
    public void OnEnter()
    {
        MyActor.unit.PlayAnimFacing(UnitAnimationClip.DORADO, UnitAnimationClip.DORADO_ATRAS);
		MyActor.unit.animationManager.Pause();
        myConstraints = MyActor.rigidbody.constraints;
        // Units under gravity keep Y free so they can still fall, with X, Z and rotation locked;
        // units without gravity get FreezeAll.
        if (MyActor.rigidbody.useGravity)
        {
            MyActor.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        }
        else
        {
            MyActor.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
    }
	
	public void OnExit() 
    {
        // Because IDLE is played on exit, the clip that was running before paralysis is not
        // resumed.
        MyActor.unit.PlayAnimFacing(UnitAnimationClip.IDLE, UnitAnimationClip.IDLE_ATRAS);
		MyActor.unit.animationManager.Resume();
        MyActor.rigidbody.constraints = myConstraints;
	}
	
	public void Update() 
    {
        // nothing at the moment
	}
}
