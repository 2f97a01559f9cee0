/*
 * Actor state that only picks an entry animation: the DEFIENDE clip with argument 0 when the unit
 * has one, otherwise the facing-dependent SALE_VOLANDO pair. Exit and update do nothing.
 */
using UnityEngine;

/// <summary>
/// Defending.
/// 
///     Jalando el ataque 'plano'?... hasta que alguien lo desaparezca?
/// </summary>
public class Defending: MonoBehaviour, IGameState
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
    
    public Defending()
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
        // Not every unit has a DEFIENDE clip, so this check keeps such units animating with the
        // SALE_VOLANDO pair instead.
        if (MyActor.unit.HasAnim(UnitAnimationClip.DEFIENDE))
        {
            MyActor.unit.PlayAnim(UnitAnimationClip.DEFIENDE, 0);
        }
        else
        {
            MyActor.unit.PlayAnimFacing(UnitAnimationClip.SALE_VOLANDO, UnitAnimationClip.SALE_VOLANDO_ATRAS);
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
