using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Non-fighting unit that picks one other mob unit, marks it bureaucratized and follows it. When
/// that unit dies or disbands, it picks another.
/// </summary>
public class Bureaucrat : RegularUnit {

	//PARTICLE SYSTEM
	private const string PARTICLE_SYSTEM_FX_NAME = "fxUnidad_Burocratizada (UnityEngine.ParticleSystem)";

	private Unit bureaucracyTarget;

	void Start () {
		SetBasicStats (UnitTypes.Bureaucrat, false);
		SetAttackMode (false);
	} // Start ()

	public override void Activate (bool playEffect){
		base.Activate (playEffect);
		FindNewBureaucratizationTarget ();
	} // Activate ()
	
	private void FindNewBureaucratizationTarget () {
		// Unity's overloaded equality makes a destroyed Bureaucrat compare equal to null, so a
		// late event call does nothing here.
		if( this != null && myActor != null ) {
			// find the regular units of the mob:
			Actor[] mobContent = Singleton<GameManager>.Instance.GetMob().GetAllActors();
			List<Unit> possibleTargets = new List<Unit>();
			foreach(Actor actorInMob in mobContent){
				// Only unit classes numbered 9 or lower qualify. The Bureaucrat itself and units
				// already bureaucratized are skipped.
				if ( ((int)(actorInMob.unit.unitClass)) <= 9 && actorInMob != myActor && !actorInMob.unit.IsBureaucratized() ){
					possibleTargets.Add(actorInMob.unit);
				} // unit class is in suited range for bureaucratization
			} // for every actor in mob
			// With no candidates, it follows the chasee and waits on OnNewUnitSet. NewUnitSet
			// unsubscribes before searching again, so the wait handler is never added twice in a
			// row.
			if ( possibleTargets.Count > 0 ) {
				// The int overload of Random.Range excludes the upper bound, so i runs from 0 to
				// Count-1.
				int i = UnityEngine.Random.Range(0,possibleTargets.Count);
				// select one unit to follow:
				SetBureaucratizationTarget(possibleTargets[i]);
				
			} else { // no regular units in the Mob:
				// subscribe to Mob changes:
				Singleton<GameManager>.Instance.GetMob().OnNewUnitSet += NewUnitSet;
				// follow the chasee until we find regular units:
				myActor.flockingBehaviour.SetTarget(Singleton<GameManager>.Instance.GetMob().GetChaseeGameObject());
				
			} // number of potential targets
		} // if not dying
		
	} // FindNewBureaucratizationTarget ()
	
	private void SetBureaucratizationTarget(Unit target){
		// A target whose unit information is not set yet is skipped. No event is subscribed then,
		// and nothing here retries.
		if(target.unitInformationSet){
			// set the new target's values:
			bureaucracyTarget = target;
			bureaucracyTarget.StartBureaucratization ();
			Singleton<EffectsManager>.Instance.PlayEffect (Singleton<GameManager>.Instance.prefabs.fxs.unidadBurocratizada, bureaucracyTarget.gameObject, 0f, true);
			// Flocking Behaviour:
			myActor.flockingBehaviour.SetTarget(bureaucracyTarget.gameObject);
			// subscribe to target death:
			bureaucracyTarget.OnDeath += BureaucracyTargetDied;
			// Both events lead back to a new search; TodayIDied removes these handlers again.
			bureaucracyTarget.OnDisband += BureaucracyTargetDisbanded;
			
		} // if target has been sent down the assembly line
	} // SetBureaucratizationTarget()
	
	/// <summary>
	/// The handler is removed first, so the search below can subscribe again if it still finds
	/// nothing.
	/// </summary>
	private void NewUnitSet(Unit myUnit){
		// remove the event subscription:
		Singleton<GameManager>.Instance.GetMob().OnNewUnitSet -= NewUnitSet;
		// find a new target:
		FindNewBureaucratizationTarget ();
	} // NewUnitSet()
	
	/// <summary>
	/// Empty on purpose: a Bureaucrat plays no death sound.
	/// </summary>
	protected override void PlayUnitDiedSound(){
	} // PlayUnitDiedSound()
	
	/// <summary>
	/// Releases its target before the base death handling. With no target, it only stops waiting
	/// for new units.
	/// </summary>
	protected override void TodayIDied (Actor actorToDie){
		ReleaseBureaucracyTarget ();
		base.TodayIDied (actorToDie);
	} // TodayIDied()
	
	/// <summary>
	/// Frees the target (its marker effect, its flag and both handlers), or stops waiting for new
	/// units when there is none.
	/// </summary>
	private void ReleaseBureaucracyTarget (){
		if (bureaucracyTarget != null) {
			
			ParticleSystem[] childrenParticleSystems = bureaucracyTarget.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem item in childrenParticleSystems) {
				// ToString gives the object name followed by the component type in parentheses, so
				// a renamed effect object is no longer matched.
				if (item.ToString () == PARTICLE_SYSTEM_FX_NAME) {
					UnityEngine.Object.Destroy (item.gameObject);
				}
			}
			
			bureaucracyTarget.StopBureaucratization ();
			bureaucracyTarget.OnDeath -= BureaucracyTargetDied;
			bureaucracyTarget.OnDisband -= BureaucracyTargetDisbanded;
			bureaucracyTarget = null;
		} else { // no regular units in the Mob:
			Singleton<GameManager>.Instance.GetMob().OnNewUnitSet -= NewUnitSet; 
		} // target is alive
	} // ReleaseBureaucracyTarget()
	
	/// <summary>
	/// Clears the marker effect from the dead unit, then searches for a new target.
	/// </summary>
	private void BureaucracyTargetDied (Actor target){
		if (target != null) {
			if (target.gameObject != null) {
				
				ParticleSystem[] childrenParticleSystems = target.gameObject.GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem item in childrenParticleSystems) {
					if (item.ToString () == PARTICLE_SYSTEM_FX_NAME) {
						UnityEngine.Object.Destroy (item.gameObject);
					}
				}
				
				
			} // if gameObject != null
		} // if target != null
		FindNewBureaucratizationTarget();
	} // BureaucracyTargetDied()
	
	/// <summary>
	/// Same cleanup as on death, for a target that left the mob.
	/// </summary>
	private void BureaucracyTargetDisbanded (Actor target, bool playEffect){
		if (target != null) {
			if (target.gameObject != null) {
				
				ParticleSystem[] childrenParticleSystems = target.gameObject.GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem item in childrenParticleSystems) {
					if (item.ToString () == PARTICLE_SYSTEM_FX_NAME) {
						UnityEngine.Object.Destroy (item.gameObject);
					}
				}
				
				
			} // if gameObject != null
		} // if target != null
		FindNewBureaucratizationTarget();
	} // BureaucracyTargetDisbanded()
	
	protected override void PlayUnitAddedSound (){
		base.PlayUnitAddedSound ();
		Singleton<SoundManager>.Instance.PlaySound("Units/burocrat_1/sfx_burocrat_1_join", gameObject);
	} // PlayUnitAddedSound()
	
	/// <summary>
	/// The base version is empty, so skipping it loses nothing.
	/// </summary>
	protected override void TodayIDisbanded (Actor actorToDisband, bool playEffect){
		ReleaseBureaucracyTarget ();
		if (playEffect) {
			Singleton<SoundManager>.Instance.PlaySound("Units/burocrat_1/sfx_burocrat_1_leave", gameObject);
		} // if we need to play effect
	} // TodayIDisbanded()
	
	protected override void PlayUnitHealedSound(){
		Singleton<SoundManager>.Instance.PlaySound("Units/burocrat_1/sfx_burocrat_1_heal", gameObject);
	} // PlayUnitHealedSound()
	
	public override void PlayCheerSoundEffect (){
		Singleton<SoundManager>.Instance.PlaySound("Units/burocrat_1/sfx_burocrat_1_celebrate", gameObject);
	} // PlayCheerSoundEffect()
	
	protected override void PlayHitSoundEffect (){
		Singleton<SoundManager>.Instance.PlaySound("Units/burocrat_1/sfx_burocrat_1_atk", gameObject);
	} // PlayHitSoundEffect()
	
	protected override void TodayIWasHit(Unit unitToBeHit){
		Singleton<SoundManager>.Instance.PlaySound("Units/burocrat_1/sfx_burocrat_1_hurt", gameObject);
	} // TodayIWasHit()
	
	/// <summary>
	/// A kill plays the same celebrate clip as cheering.
	/// </summary>
	protected override void TodayIKilled(Unit killer, Unit killed){
		Singleton<SoundManager>.Instance.PlaySound("Units/burocrat_1/sfx_burocrat_1_celebrate", gameObject);
	} // TodayIKilled()
	
} // Bureaucrat
