/*
 * State for item actors that plays the CORRE_ITEM clip with argument 0 on entry. Unlike Running,
 * it uses a single clip rather than a facing-dependent pair; exit and update do nothing.
 */
using UnityEngine;

public class RunningItem: MonoBehaviour, IGameState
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
    
    public RunningItem()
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
        MyActor.unit.PlayAnim(UnitAnimationClip.CORRE_ITEM, 0);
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
