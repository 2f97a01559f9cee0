/*
 * Hero that heals nearby wounded mob units. Two coroutines share healingTargets:
 * ChooseHealingTarget refills it every 0.7 to 1 seconds with the closest wounded Mobster or Leader
 * units inside healingradius, capped by healingAmount, and HealingRoutine heals each of them by
 * healingFactor once a second. Subclasses set the three values before calling base.Start, and the
 * Adjust methods scale them at runtime.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class HeroHealer : Hero 
{

	protected float healingFactor = 1f;
	protected float healingradius = 1f;
	protected float healingAmount = 5f;

	/// <summary>
	/// Rebuilt by ChooseHealingTarget; both coroutines run on the main thread and HealingRoutine
	/// never yields inside its loop, so the list is not changed mid-iteration.
	/// </summary>
	private List<Unit> healingTargets;

	protected virtual void Start()
	{
		healingTargets = new List<Unit>();
		
		unitStates.healing = gameObject.AddComponent<Healing>();

		StartCoroutine(HealingRoutine());
		StartCoroutine(ChooseHealingTarget());
		
		SetAttackMode(false);
	}


	private IEnumerator HealingRoutine()
	{
		while (GetCurrentState() != unitStates.dying)
		{
			if (unitActive)
			{		
				foreach (Unit healingTarget in healingTargets)
				{
					if (healingTarget != null && !healingTarget.isDestroyed())
					{
						//Dont interrup special states
						if (GetCurrentState() != unitStates.healing && GetCurrentState() != unitStates.dashing
						    && GetCurrentState() != unitStates.flyingAway && GetCurrentState() != unitStates.takingDamage)
						{
							// Healing still happens in those states; only the state change is
							// skipped.
							PushState(unitStates.healing);
						}
							
						healingTarget.HealDamage(healingFactor);
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}


	
	IEnumerator ChooseHealingTarget()
	{
		while (GetCurrentState() != unitStates.dying)
		{
			if (unitActive)
			{		
				ArrayList mobsters = new ArrayList();
				Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, healingradius);
            	foreach (Collider collider in collidersInradius)
            	{
	                if (collider.gameObject.tag == "Mobster" || collider.gameObject.tag == "Leader")
	                {
	                    GameObject boidObject = collider.gameObject;
	                    if (boidObject.GetComponent<Unit>().GetCurrentHealthRatio() < 1f)
	                    {
	                        mobsters.Add(boidObject);
	                    }
	                }
	            }


				if (mobsters.Count > 0)
				{
					// Closest first, so the cap keeps the nearest units.
					mobsters.Sort(new gameObjectDistanceComparer(transform.position));
					healingTargets.Clear();
					// healingAmount caps the target count as a float: 5 takes indices 0 to 4, and
					// after Asclepius doubles it to 10, ten units are taken.
					for (int i = 0; i < mobsters.Count && i < healingAmount; i++)
					{
						healingTargets.Add(((GameObject)mobsters[i]).GetComponent<Unit>());
					}
				}
				else
				{
					healingTargets.Clear();
				}
			}

			float waitTime = Random.Range(0.7f, 1f);
			yield return new WaitForSeconds(waitTime);
		}
	}


	/// <summary>
	/// Multiplies rather than sets, so dividing by the same factor restores the value.
	/// </summary>
	public void AdjustHealingFactor(float factor)
	{
		healingFactor *= factor;
	}

	
	public void AdjustHealingradius(float factor)
	{
		healingradius *= factor;
	}

	
	public void AdjustHealingAmount(float factor)
	{
		healingAmount *= factor;
	}

	protected override void ActivateAbility(){}
	
	
	protected override void DeactivateAbility(){}

}
