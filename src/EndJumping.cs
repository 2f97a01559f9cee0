/*
 * Landing state for an actor. On entry it subscribes to animation completion and plays the CAE
 * clip with argument 0. When that clip completes, the handler unsubscribes itself and calls
 * EndJump on the unit. OnExit also unsubscribes, which covers leaving the state before the clip
 * ends.
 */
using UnityEngine;

public class EndJumping: MonoBehaviour, IGameState
{
    private Actor myActor;
    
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
    
    public EndJumping()
    {
        // nothing
    }
    
    public void Initialize(int index)
    {
        // nothing
    }
    
	private void Awake ()
    {
        myActor = GetComponent<Actor>();
    }
    
    public void OnEnter()
    {
        MyActor.unit.animationManager.OnAnimationCompleted += AnimationCompleted;
        MyActor.unit.PlayAnim(UnitAnimationClip.CAE, 0);
    }
	
	public void OnExit() 
    {
		MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
	}
	
	public void Update() 
    {
        // nothing at the moment
	}
	
	private void AnimationCompleted ()
	{
		MyActor.unit.animationManager.OnAnimationCompleted -= AnimationCompleted;
		
		MyActor.unit.EndJump();
	}
}
