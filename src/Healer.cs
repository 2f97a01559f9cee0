using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Non-fighting unit that heals the nearest wounded Mobster or Leader units around it, using two
/// coroutines.
/// </summary>
public class Healer: RegularUnit {

	// animation parameter : healing state using a list of mobsters (at most healingAmount) if they are in a specific radius
	private List<Unit> healingTargets;
	
	private float healingFactor = 0.5f;		// heal per second while healing
	/// <summary>
	/// The wait between heal passes is Random(0.3, 0.5) / healingRate; at 0.5 that is 0.6 to 1.0 s,
	/// and doubling the rate halves it.
	/// </summary>
	private float healingRate = 0.5f;		// will heal every healingRate*random
	private float healingradius = 2f;	// units to heal should be within healingradius
	/// <summary>
	/// Compared against an int counter, so 1 heals one target and 2.5 allows three (i = 0, 1, 2).
	/// </summary>
	private float healingAmount = 1f;	// at most healingAmount Units will be healed at a time
	
	
	void Start () {
		SetBasicStats (UnitTypes.Healer, false);
		SetAttackMode (false);
		healingTargets = new List<Unit> ();
		unitStates.healing = gameObject.AddComponent<Healing>();
		
		StartCoroutine (HealingRoutine ());		                 
		StartCoroutine (ChooseHealingTarget ());
	} // Start ()
	
	private IEnumerator HealingRoutine () {
		// The loop ends once the unit is dying; while disbanded, it keeps looping but does no
		// work.
		while (GetCurrentState() != unitStates.dying) {
			float waitTime = Random.Range(0.3f,0.5f)/healingRate;
			if(unitActive){ // units inactive (disbanded) do not heal
				// for each healing target: heal healingFactors and brakes or abort current action
				foreach(Unit healingTarget in healingTargets){
					// A target may be destroyed or dead since the last selection; such targets are
					// skipped.
					if(healingTarget!=null && healingTarget.currentHealth>0){
						// if not in healing state
						if(GetCurrentState()!=unitStates.healing && GetCurrentState()!=unitStates.dashing && GetCurrentState()!=unitStates.flyingAway && GetCurrentState()!=unitStates.takingDamage){
							// Healing is pushed only from other states, so dashing, flying away or
							// taking damage are never interrupted.
							PushState(unitStates.healing);
						}
						// heal all the friends : healingFactor/sec
						healingTarget.HealDamage(waitTime*healingFactor,true);
					}
				}
			}
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	private IEnumerator ChooseHealingTarget () {
		while (GetCurrentState() != unitStates.dying) {
			if(unitActive){ // units inactive (disbanded) do not heal
				// find the possible targets: classify objects by distance and state
				ArrayList mobsters = new ArrayList();
				// find units with in healingradius
				Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, healingradius);
				foreach(Collider collider in collidersInradius){
					// Only objects tagged Mobster or Leader are considered.
					if(collider.gameObject.tag=="Mobster" || collider.gameObject.tag=="Leader"){
						GameObject boidObject = collider.gameObject;
						// don't use those who have full health (do not waste CPU)
						if(boidObject.GetComponent<Unit>().GetCurrentHealthRatio()<1f){
							// Full-health units are left out, so with no wounded nearby the target
							// list is emptied.
							mobsters.Add(boidObject);
						}
					}
				}
				// for each possible target in order of distance:	
				if(mobsters.Count>0){
					// Nearest first, so the closest wounded units fill the limited slots.
					mobsters.Sort( new gameObjectDistanceComparer(transform.position));				
					// The list is rebuilt on each pass, not merged with the old one.
					healingTargets.Clear();
					for ( int i = 0; (i<mobsters.Count && i<healingAmount); i++ ) {
						healingTargets.Add(((GameObject)mobsters[i]).GetComponent<Unit>());
					}
				} else {
					healingTargets.Clear();
				}
			}
			// Targets refresh every 0.7 to 1 s, independent of healingRate.
			float waitTime = Random.Range(0.7f,1f);
			yield return new WaitForSeconds(waitTime);
		}
	}

	// adjust healing factor
	public void AdjustHealingFactor(float factor){
		// These adjusters multiply, so calls compound: two calls with 2 give four times the value.
		healingFactor *= factor;
	}//AdjustHealingFactor

	// adjust healing rate
	public void AdjustHealingRate(float factor){
		healingRate *= factor;
	}//AdjustHealingRate

	// adjust healing radius
	public void AdjustHealingradius(float factor){
		healingradius *= factor;
	}//AdjustHealingradius

	// adjust healing amount
	public void AdjustHealingAmount(float factor){
		healingAmount *= factor;
	}//AdjustHealingAmount
}
