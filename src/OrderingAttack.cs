using UnityEngine;

/// <summary>
/// Ordering attack.
/// 
/// to be used as an alias for a running attack animation of the same unit, 
/// to minimize number of animations and number of animations and number of clips
/// </summary>
public class OrderingAttack: MonoBehaviour, IGameState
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
    
    public OrderingAttack()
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
        // alias for corre anim
        if (MyActor.unit.animationManager.GetCurrentTk2dClip().name == UnitAnimationClip.ATACA_CORRE.clip)
        {
            MyActor.unit.PlayAnim(UnitAnimationClip.ATACA, 4);
        }
        else
        {
            MyActor.unit.PlayAnim(UnitAnimationClip.ATACA, 0);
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
