using UnityEngine;

/// <summary>
/// Idle.
/// 
/// IDLE CON MOVIMIENTO SUAVE 
///     Y SI HAY PERCEPCION DE PELIGRO, ALEJARSE
///     Y SI HAY PERCEPCION DE APETITO, APROXIMARSE
/// </summary>
public class Idle: MonoBehaviour, IGameState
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
	
	public Idle()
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
		// Picks IDLE or IDLE_ATRAS by facing. Update is empty, so this state only sets the clip
		// and moves nothing.
		MyActor.unit.PlayAnimFacing(UnitAnimationClip.IDLE, UnitAnimationClip.IDLE_ATRAS);
    }
	
	public void OnExit() 
    {
        
	}
	
	public void Update() 
    {
        // nothing at the moment
	}
}
