using UnityEngine;
using System.Collections;

/// <summary>
/// Healing.
/// 
///     estado para la aniamcion de curar del healer
///     las hadas tambien pueden curar si el movimiento por bounce
///     se pierde, no estorban
/// </summary>
public class Healing: MonoBehaviour, IGameState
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
    
    public Healing()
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
    
    public void OnEnter()
    {
        MyActor.unit.PlayAnimFacing(UnitAnimationClip.CURA, UnitAnimationClip.CURA_ATRAS);
        // The effect's returned length decides how long the state lasts, not the clip's length.
        float animationLength = Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.healerCura,gameObject,0,false);
        StartCoroutine(WaitUntilAnimCompleted(animationLength));
    }
    
    public void OnExit() 
    {
        // nothing
    }
    
    public void Update() 
    {
        // nothing at the moment
    }

    IEnumerator WaitUntilAnimCompleted(float animTime)
    {
        yield return new WaitForSeconds(animTime);
        // Pops only if healing is still current. Otherwise the coroutine ends without touching the
        // stack. Re-entering starts another timer, since earlier coroutines are not stopped.
        if (MyActor.unit.GetCurrentState () == MyActor.unit.unitStates.healing)
        {
            MyActor.unit.PopState();
        }
    }
}
