/*
 * Actor state whose entry plays the facing-dependent CORRE clip and nothing else. It changes no
 * physics and subscribes to no events, so exit and update have nothing to undo, and movement
 * itself is not driven here.
 */
using UnityEngine;

/// <summary>
/// Running.
/// </summary>
public class Running: MonoBehaviour, IGameState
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
    
    public Running()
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
        MyActor.unit.PlayAnimFacing(UnitAnimationClip.CORRE, UnitAnimationClip.CORRE_ATRAS);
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
