/*
 * Actor state that holds the unit still while the SLEEPING clip plays. Entry saves the rigidbody
 * constraints and then freezes all motion, and OnExit writes the saved constraints back.
 */
using UnityEngine;

public class Sleeping: MonoBehaviour, IGameState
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
    
    public Sleeping()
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
        MyActor.unit.PlayAnim(UnitAnimationClip.SLEEPING, 0);
        // Saved before the freeze; entering again without an exit would overwrite it with
        // FreezeAll and leave the unit frozen after OnExit.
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
