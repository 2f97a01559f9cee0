/*
 * Actor state that holds the unit still. Entry plays the HIDDEN clip, saves the rigidbody's
 * constraints and then freezes all motion. OnExit puts the saved constraints back.
 */
using UnityEngine;

public class Hidden: MonoBehaviour, IGameState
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
    
    public Hidden()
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
        MyActor.unit.PlayAnim(UnitAnimationClip.HIDDEN, 0);
        // Must be read before the freeze below, or OnExit would restore FreezeAll.
        myConstraints = MyActor.rigidbody.constraints;
        MyActor.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }
	
	public void OnExit() 
    {
        MyActor.rigidbody.constraints = myConstraints;
	}
	
	public void Update() 
    {
        // nothing
	}
}
