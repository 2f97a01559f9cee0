/*
 * Death state for an actor. Entry plays the facing-dependent MUERE clip and, depending on the mode
 * set by Initialize, either starts DeathRoutine at once (Idle, Quick) or turns on gravity and
 * starts it on the first ground hit or after two seconds, whichever comes first (Falling).
 * DeathRoutine reparents the actor under a shared holder object, stops and freezes its physics,
 * and strips its AI, flocking, collider, minimap layer and target controller. It then waits five
 * seconds and sends the unit's disappearance notice. deathRoutineStarted keeps the two Falling
 * triggers from running the routine twice.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Dying.
/// 
/// Death state for an actor that can animate that 
/// rotates and then turns into flots
/// </summary>
public class Dying: MonoBehaviour, IGameState
{
    public enum DeathModes {Idle,Quick,Underground,Falling}
    private DeathModes deathMode;
    
    private Actor myActor;
    private bool deathRoutineStarted = false;
    private float waitTimeBeforeNotice = 5f;
    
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
    
    public Dying()
    {
        // nothing
    }

    public void Initialize(int index)
    {
        // The index is cast straight to DeathModes, so 0 is Idle, 1 Quick, 2 Underground and 3
        // Falling; an out-of-range value casts without error and matches no branch in OnEnter.
        deathMode = (DeathModes)index;
    }
    
	private void Awake ()
    {
        MyActor = GetComponent<Actor>();
    }
    
    public void OnEnter()
    {
        MyActor.unit.PlayAnimFacing(UnitAnimationClip.MUERE, UnitAnimationClip.MUERE_ATRAS);
        
        // Clears waits left by an earlier entry, so a stale WaitSafeTimeAndStartDeath cannot fire.
        StopAllCoroutines();
        if (deathMode == DeathModes.Idle || deathMode == DeathModes.Quick)
        {
            StartCoroutine("DeathRoutine");
        }
        else if (deathMode == DeathModes.Falling)
        {
            // falling
            gameObject.rigidbody.useGravity = true;
            myActor.unit.OnGroundHit += CollisionEvent;
            StartCoroutine( WaitSafeTimeAndStartDeath() );
        }
    }

    void CollisionEvent (Actor collidingActor)
    {
        if (!deathRoutineStarted)
        {
            StartCoroutine("DeathRoutine");
        }
    }
    
    IEnumerator WaitSafeTimeAndStartDeath()
    {
        yield return new WaitForSeconds(2f);
        if (!deathRoutineStarted)
        {
            StartCoroutine("DeathRoutine");
        }
    }
    
    IEnumerator DeathRoutine()
    {
        deathRoutineStarted = true;
        MyActor.transform.parent = null;
        // Looked up by name each time, so the first dying actor creates the holder and later ones
        // reuse it.
        GameObject deadHolder = GameObject.Find("BringOutYourDeadHolder");
        if ( deadHolder == null )
        {
            deadHolder = new GameObject();
            deadHolder.name = "BringOutYourDeadHolder";
            deadHolder.transform.position = Vector3.zero;
        }
        MyActor.transform.parent = deadHolder.transform;
        if ( !MyActor.rigidbody.isKinematic)
        {
            MyActor.rigidbody.velocity = Vector3.zero;
            MyActor.rigidbody.angularVelocity = Vector3.zero;
            MyActor.rigidbody.isKinematic = true;
        }
        if (MyActor.flockingBehaviour != null)
        {
            Destroy(MyActor.GetComponent<AutonomousVehicle>());
            Destroy(MyActor.GetComponent<Radar>());
            Destroy(MyActor.flockingBehaviour);
        }
        Destroy(MyActor.aiBehaviour);
        Destroy(MyActor.collider);
        GlobalStuff.RemoveChildrenFromLayer(MyActor.gameObject, LayerMask.NameToLayer("Minimap"));

        // disable targeting when in player team, behaviour assigns TargetController
        Object targetController = GetComponent<TargetController>();

        if (targetController != null)
            Destroy(targetController);

        yield return new WaitForSeconds(waitTimeBeforeNotice);

        MyActor.unit.DisappearanceNotice();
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
