/*
 * Actor state whose entry only plays the facing-dependent SALE_VOLANDO clip. It does not touch
 * physics or subscribe to any events, so OnExit and Update have nothing to undo or drive, and the
 * state lasts until something else changes it.
 */
using UnityEngine;

// no es necesario... de ultimo use ajustes espintuales
public class Helpless: MonoBehaviour, IGameState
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
    
    public Helpless()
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
        MyActor.unit.PlayAnimFacing(UnitAnimationClip.SALE_VOLANDO, UnitAnimationClip.SALE_VOLANDO_ATRAS);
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
