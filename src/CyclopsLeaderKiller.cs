/*
 * Runs an enemy that always targets the nearest visible player unit and turns enraged when it
 * loses health fast. TheyHitMe runs on every hit and compares the current health ratio with
 * lastHealthRatio. If more than a quarter has been lost since that baseline, it enters rage:
 * double attack and animation speed, eight times the defense and 1.5× the scale. WaitAndStopRage
 * reverses these changes after 5 s and resets the baseline. The rageMode flag blocks a second rage
 * while one is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CyclopsLeaderKiller : Enemy
{
	private const float rageTime = 5f;
	private const float attackIncreaseFactor = 2;
	private const float defenseIncreaseFactor = 8;
	private const float scaleIncreaseFactor = 1.5f;
	private const float clipSpeedIncreaseFactor = 2f;
	private const float HEALTH_RAGE_RANGE = .25f;
	
	private bool rageMode = false;
	private float lastHealthRatio = 1f;
	
	void Start()
	{
		OnBeingHit += TheyHitMe;
	}
	
	public override IDestructible FindTarget ()
	{

		ArrayList temp = new ArrayList();
		
		Collider[] objs = Physics.OverlapSphere(this.gameObject.transform.position, threatRadius);
		
		foreach(Collider obj in objs)
		{
			if(obj.gameObject.tag == "Leader" || obj.gameObject.tag == "Mobster")
			{
				Unit playerUnit = obj.gameObject.GetComponent<Unit>();
				if(!playerUnit.IsStealthModeActive() && !isBlinded)
				{
					temp.Add(obj.gameObject);
				}
			}
		}
		
		if(temp.Count > 0)
		{
			// Sorted by distance from this enemy, so element 0 is the closest candidate.
			temp.Sort(new gameObjectDistanceComparer(transform.position));
			return ((GameObject)temp[0]).GetComponent<Unit>();
			
		}
		
		return null;
	}
	
	private void TheyHitMe(Unit myUnit)
	{
		// The baseline only moves when rage starts or ends, so small hits add up. Starting from
		// 1.0, hits down to 0.9, 0.8 and then 0.7 trigger rage on the third hit, since 1.0 − 0.7 =
		// 0.3 > 0.25. Rage is never entered while stunned or paralyzed.
		if(GetCurrentState() != unitStates.stunned &&
			GetCurrentState() != unitStates.paralyzed &&
			lastHealthRatio - myUnit.GetCurrentHealthRatio() > HEALTH_RAGE_RANGE &&
			!rageMode)
		{
			EnterRageMode();
			lastHealthRatio = myUnit.GetCurrentHealthRatio();
			StartCoroutine(WaitAndStopRage());
		}
		
	}
	
	private void EnterRageMode()
	{
		rageMode = true;
		tk2dSpriteAnimator anim = gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		anim.ClipFps *= clipSpeedIncreaseFactor;
		iTween.ScaleTo (gameObject, iTween.Hash("x", transform.localScale.x* scaleIncreaseFactor, "y", transform.localScale.y*scaleIncreaseFactor, "z", transform.localScale.z*scaleIncreaseFactor, "time", 1f));
		SetAttack(GetAttack()*attackIncreaseFactor);
		SetDefense(GetDefense()*defenseIncreaseFactor);
	}
	
	private void ExitRageMode()
	{
		rageMode = false;
		tk2dSpriteAnimator anim = gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		// Divides each stat and speed by the same factor that EnterRageMode multiplied it by, so
		// the values return to where they were.
		anim.ClipFps *= (1/clipSpeedIncreaseFactor);
		iTween.ScaleTo (gameObject, iTween.Hash("x", transform.localScale.x/scaleIncreaseFactor, "y", transform.localScale.y/scaleIncreaseFactor, "z", transform.localScale.z/scaleIncreaseFactor, "time", .5f));
		SetAttack(GetAttack()/attackIncreaseFactor);
		SetDefense(GetDefense()/defenseIncreaseFactor);
		// Resetting the baseline here means the next rage needs another quarter of health lost,
		// counted from the health at the end of this rage.
		lastHealthRatio = GetCurrentHealthRatio();
	}
	
	IEnumerator WaitAndStopRage()
	{
		yield return new WaitForSeconds(rageTime);
		ExitRageMode();
	}
}
