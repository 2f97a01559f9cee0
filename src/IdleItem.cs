using UnityEngine;

/// <summary>
/// Idle item.
/// 
/// Items idle... skulls, spoons, whatever the boss throws at you
/// </summary>
public class IdleItem: MonoBehaviour, IGameState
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
    
    public IdleItem()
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
        // Items use a single IDLE_ITEM clip from frame 0, with no facing variant. The state leaves
        // physics alone.
        MyActor.unit.PlayAnim(UnitAnimationClip.IDLE_ITEM, 0);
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
