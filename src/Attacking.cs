/*
 * Drives an actor's attack. On entry it freezes the rigidbody, subscribes to the unit's animation
 * events and plays the facing-dependent ATACA clip. Each animation trigger whose info is not
 * "sound" makes the unit hit its target. On completion it reports the finished attack and, in mode
 * 0, pops the attacking state. OnExit restores the saved constraints and drops both subscriptions.
 */
using UnityEngine;

/// <summary>
/// Attacking.
/// 
/// Unit is attacking a target
/// </summary>
public class Attacking : MonoBehaviour, IGameState
{
    private Actor myActor;
    private RigidbodyConstraints savedConstraints;
	private int attackModeIndex;
    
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
    
    public Attacking()
    {
        // nothing
    }

    public void Initialize(int index)
    {
        attackModeIndex = index;
    }
	
	private void Awake ()
    {
        MyActor = GetComponent<Actor>();
    }
    
    public void OnEnter()
    {
		// Saved before the freeze so OnExit can restore it; entering twice without an exit would
		// save FreezeAll instead.
		savedConstraints = rigidbody.constraints;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;

		MyActor.unit.animationManager.OnAnimationCompleted += AnimationCompleted;
		MyActor.unit.animationManager.OnAnimationTrigger += AnimationTrigger;
		
		MyActor.unit.PlayAnimFacing(UnitAnimationClip.ATACA, UnitAnimationClip.ATACA_ATRAS);
    }
	
	public void OnExit() 
    {
        // yeah he stops attacking
		rigidbody.constraints = savedConstraints;
		MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
		MyActor.unit.animationManager.OnAnimationTrigger -= AnimationTrigger;
	}
	
	public void Update() 
    {
        // nothing at the moment
	}
	
	private void AnimationTrigger (int clipID, int currentFrame, string eventInfo)
	{
        if (eventInfo != "sound")
        {
			MyActor.unit.AttackTarget();
			
			// Mode 0 hits once per entry because the handler removes itself after the first hit;
			// other modes hit on every non-sound trigger.
			if (attackModeIndex == 0)
			{
				MyActor.unit.animationManager.OnAnimationTrigger -= AnimationTrigger;
			}
        }
	}
	
	private void AnimationCompleted ()
	{
        MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
		MyActor.unit.myAttackFinished();
		if (attackModeIndex == 0 && MyActor.unit.GetCurrentState () == MyActor.unit.unitStates.attacking)
		{
			MyActor.unit.PopState();
		}
	}
}
