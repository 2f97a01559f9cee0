/*
 * Actor state that plays the DISPERA_CORRE clip, or CORRE for units that lack it. When the current
 * tk2d clip is DISPERSA, DISPERA_CORRE is played with second argument 2 instead of 0, the
 * counterpart of argument 1 in OrderingSpread. Exit and update do nothing.
 */
using UnityEngine;

public class OrderingSpreadRunning: MonoBehaviour, IGameState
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
    
    public OrderingSpreadRunning()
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
      
        if (MyActor.unit.HasAnim(UnitAnimationClip.DISPERA_CORRE))
        {
              if (MyActor.unit.animationManager.GetCurrentTk2dClip().name == UnitAnimationClip.DISPERSA.clip)
              {
                  MyActor.unit.PlayAnim(UnitAnimationClip.DISPERA_CORRE, 2);
              }
              else
              {
                  MyActor.unit.PlayAnim(UnitAnimationClip.DISPERA_CORRE, 0);
              }   
        }
        else
        {
            // The fallback uses the single CORRE clip with argument 0, not the facing-dependent
            // pair that Running plays.
            MyActor.unit.PlayAnim(UnitAnimationClip.CORRE, 0);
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
