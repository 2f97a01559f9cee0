using UnityEngine;

/// <summary>
/// FlyingAway.
/// 
/// La manera en la que traidores que quieren volar son eliminados
///     salen volando
/// </summary>
public class FlyingAway: MonoBehaviour, IGameState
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
    
    public FlyingAway()
    {
        // nothing
    }

    public void Initialize(int index)
    {
    }
    
	private void Awake ()
    {
        MyActor = GetComponent<Actor>();
    }
    
    /// <summary>
    /// Only plays the facing-aware SALE_VOLANDO clips. This state changes no physics and undoes
    /// nothing on exit.
    /// </summary>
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
