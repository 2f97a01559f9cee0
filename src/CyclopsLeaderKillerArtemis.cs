/*
 * An enemy that targets a visible Leader or Mobster within its threat radius and enters a timed
 * rage when its health ratio has fallen more than a quarter since the last baseline. Each hit runs
 * TheyHitMe through the OnBeingHit event. When the threshold is crossed, EnterRageMode speeds up
 * the animation, enlarges the sprite, and multiplies attack and defense. A coroutine then calls
 * ExitRageMode after five seconds to undo each change. The fields rageMode and lastHealthRatio are
 * shared between these steps.
 */
using System;
using System.Collections;
using UnityEngine;


public class CyclopsLeaderKillerArtemis : Enemy
{
	
	/// <summary>
	/// Baseline health ratio for the rage check. It starts full and is reset when rage begins and
	/// again when it ends.
	/// </summary>
	private float lastHealthRatio = 1f;

	private bool rageMode;
	private const float rageTime = 5f;
	private const float attackIncreaseFactor = 5;
	private const float defenseIncreaseFactor = 8;
	private const float scaleIncreaseFactor = 1.5f;
	private const float clipSpeedIncreaseFactor = 2f;
	private const float HEALTH_RAGE_RANGE = 0.25f;

	private void Start ()
	{
		SetBasicStats(UnitTypes.CyclopsLeaderKillerArtemis,false);
		// Subscribing here means every hit is checked for the rage threshold.
		OnBeingHit += TheyHitMe;
	}

	public override IDestructible FindTarget ()
	{	
		ArrayList found = new ArrayList();
		
		Collider[] close_objects = Physics.OverlapSphere (gameObject.transform.position, threatRadius);
		
		foreach (Collider close_object in close_objects) 
		{
			if(close_object.gameObject.tag == "Leader" || close_object.gameObject.tag == "Mobster"){
				Unit unit = close_object.gameObject.GetComponent<Unit>();
				// While blinded, nothing is added, so the method returns null.
				if(!unit.IsStealthModeActive() && !isBlinded)	found.Add (close_object.gameObject);
			}

		}

		if (found.Count > 0) {
			// The list is sorted with the comparer built from this enemy's position, and the first
			// entry is taken.
			found.Sort (new gameObjectDistanceComparer (transform.position));
			return ((GameObject)found[0]).GetComponent<Unit> ();
		}
		
		return null;
	}

	private void TheyHitMe(Unit myUnit){
		
		if (GetCurrentState() != unitStates.stunned 
			&&  GetCurrentState() != unitStates.paralyzed){

			// A drop from 1.0 to 0.7 is 0.3, which is above 0.25 and triggers rage. While rageMode
			// is set, further hits cannot start a second rage.
			if (lastHealthRatio - myUnit.GetCurrentHealthRatio() > HEALTH_RAGE_RANGE && ! rageMode) {
				EnterRageMode ();
				lastHealthRatio = myUnit.GetCurrentHealthRatio ();
				StartCoroutine (WaitAndStopRage ());
				return;
			}
		}
	}

	private void EnterRageMode(){

		rageMode = true;
		tk2dSpriteAnimator gameObjectAnimator = gameObject.GetComponentInChildren<tk2dSpriteAnimator> ();
		gameObjectAnimator.ClipFps *= clipSpeedIncreaseFactor;
		gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x * scaleIncreaseFactor,
		                                               gameObject.transform.localScale.y * scaleIncreaseFactor, 
		                                               transform.localScale.z * scaleIncreaseFactor);
		// Attack and defense are multiplied here and divided by the same factors on exit, so any
		// change made to them during rage is divided too.
		SetAttack(GetAttack() * attackIncreaseFactor);
		SetDefense(GetDefense() * defenseIncreaseFactor);
	}

	private void ExitRageMode(){

		rageMode = false;
		tk2dSpriteAnimator gameObjectAnimator = gameObject.GetComponentInChildren<tk2dSpriteAnimator> ();
		gameObjectAnimator.ClipFps *= 0.5f;
		
		gameObject.transform.localScale = new Vector3 (transform.localScale.x * 1/scaleIncreaseFactor,
		                                               transform.localScale.y * 1/scaleIncreaseFactor, 
		                                               transform.localScale.z * 1/scaleIncreaseFactor);
		
		SetAttack(GetAttack() / attackIncreaseFactor);
		SetDefense(GetDefense() / defenseIncreaseFactor);
		// Takes a fresh baseline, so the next rage needs another quarter of health lost after this
		// point.
		lastHealthRatio = GetCurrentHealthRatio();
	}

	private IEnumerator WaitAndStopRage(){
		yield return new WaitForSeconds (rageTime);
		ExitRageMode ();
	}
}
