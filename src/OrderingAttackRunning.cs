using UnityEngine;

/// <summary>
/// Ordering attack.
/// 
/// to be used as an alias for a running attack animation of the same unit, 
/// to minimize number of animations and number of animations and number of clips
/// </summary>
public class OrderingAttackRunning: MonoBehaviour, IGameState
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
    
    public OrderingAttackRunning()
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
        // Units lacking ATACA_CORRE fall back to the plain CORRE clip from frame 0.
        if (MyActor.unit.HasAnim(UnitAnimationClip.ATACA_CORRE))
        {
            // alias for atack anim
            if (MyActor.unit.animationManager.GetCurrentTk2dClip().name == UnitAnimationClip.ATACA.clip)
            {
                MyActor.unit.PlayAnim(UnitAnimationClip.ATACA_CORRE, 3);
            }
            else
            {
                MyActor.unit.PlayAnim(UnitAnimationClip.ATACA_CORRE, 0);
            }   
        }
        else
        {
            MyActor.unit.PlayAnim(UnitAnimationClip.CORRE, 0);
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
