/*
 * Actor state that plays the DISPERSA clip, or IDLE for units that lack it. When the current tk2d
 * clip is DISPERA_CORRE, DISPERSA is played with second argument 1 instead of 0;
 * OrderingSpreadRunning handles the mirror case. Exit and update do nothing.
 */
using UnityEngine;

public class OrderingSpread: MonoBehaviour, IGameState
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
    
    public OrderingSpread()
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
        // Only DISPERSA is checked here; DISPERA_CORRE is matched by clip name alone, so a unit
        // without it simply takes the 0 branch.
        if (MyActor.unit.HasAnim(UnitAnimationClip.DISPERSA))
        {
            if (MyActor.unit.animationManager.GetCurrentTk2dClip().name == UnitAnimationClip.DISPERA_CORRE.clip)
            {
                MyActor.unit.PlayAnim(UnitAnimationClip.DISPERSA, 1);
            }
            else
            {
                MyActor.unit.PlayAnim(UnitAnimationClip.DISPERSA, 0);
            }
        }
        else
        {
            MyActor.unit.PlayAnim(UnitAnimationClip.IDLE, 0);
        }
    }
	
	public void OnExit() 
    {
        // nothing
	}
	
	public void Update() 
    {
        // nothing at the moment
	}
}
