/*
 * Actor state whose entry, exit and update all do nothing, and MyActor is never read, so entering
 * it leaves the unit's current animation and physics exactly as they were.
 */
using UnityEngine;

/// <summary>
/// Dashing.
/// To be used with slow floaty characters (Raida)
/// </summary>
public class Dashing: MonoBehaviour, IGameState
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
    
    public Dashing()
    {
        // nothing
    }

    public void Initialize(int index)
    {
        
    }
    
	private void Awake ()
    {
    }
    
    public void OnEnter()
    {
        
    }
	
	public void OnExit() 
    {
        
	}
	
	public void Update() 
    {
        
	}
}
