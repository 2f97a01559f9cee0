/*
 * Hero whose attacks root stunneable targets for 10 seconds by freezing their rigidbody.
 * AttackTarget starts SetRootState for a target that is not already frozen; that coroutine saves
 * the target's constraints, waits until the root time has passed and then puts them back if the
 * unit still exists.
 */
using UnityEngine;
using System.Collections;

public class Pirithous : Hero
{
	private const float ROOT_TIME = 10f;
	
	private float elapsedRootTime;
	
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroPirithous, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}
	
	public override void AttackTarget()
	{
		if (myTarget != null && !myTarget.isDestroyed())
		{
			Unit colissionedUnit = myTarget.GetGameObject().GetComponent<Unit>();
			
			if (colissionedUnit != null)
			{
				if (colissionedUnit.isStunneable)
				{
					// elapsedRootTime is one field shared by every running root coroutine, so each
					// hit on a stunneable unit restarts the count for any root still running.
					elapsedRootTime = 0f;
					// A target already frozen is not rooted again, so the constraints saved by
					// SetRootState are not FreezeAll.
					if (colissionedUnit.gameObject.rigidbody.constraints != RigidbodyConstraints.FreezeAll)
					{
						StartCoroutine(SetRootState(colissionedUnit));
					}
				}
			}
			
			base.AttackTarget();
		}
	}
	
	

	
	
	private IEnumerator SetRootState(Unit targetUnit)
	{
		RigidbodyConstraints savedConstraints = targetUnit.gameObject.rigidbody.constraints;
		targetUnit.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.enemigoRooteado, targetUnit.gameObject, ROOT_TIME);
		do 
		{
			// Adds the game time that actually passed during each wait instead of assuming exactly
			// 0.1 seconds.
			float waitStart = Time.time;
			yield return new WaitForSeconds(0.1f);
			elapsedRootTime += Time.time - waitStart;
		} while (elapsedRootTime < ROOT_TIME);
		
		if (targetUnit.gameObject != null && targetUnit.gameObject.rigidbody != null && !targetUnit.isDestroyed())
		{
			targetUnit.gameObject.rigidbody.constraints = savedConstraints;
		}
	}
	
	
	
	protected override void ActivateAbility(){}    
	
	
	protected override void DeactivateAbility(){}     
}
