/*
 * Sets up the Philosopher unit. On Start it loads the Philosopher stats, turns on the leader
 * material, lets the unit add mobsters, and adds four ordering state components for attack and
 * spread orders to this game object. The remaining methods play fixed philosopher_1 clips for each
 * sound hook inherited from RegularUnit.
 */
using UnityEngine;

public class Philosopher: RegularUnit {
	
	void Start () {
		SetBasicStats (UnitTypes.Philosopher, false);
		// Switches to the leader material, which none of the other unit types in these files do.
		SetLeaderMaterial (true);
		
		// allow philosophers to add mobsters:
		canAddMobsters = true;
		
		// receiving orders : attack, spreadout
		unitStates.orderingAttack = gameObject.AddComponent<OrderingAttack>();
		unitStates.orderingAttackRunning = gameObject.AddComponent<OrderingAttackRunning>();
		unitStates.orderingSpread = gameObject.AddComponent<OrderingSpread>();
		unitStates.orderingSpreadRunning = gameObject.AddComponent<OrderingSpreadRunning>();
	} // Start ()
	
	/// <summary>
	/// The base generic acquire sound plays first, then the philosopher join line.
	/// </summary>
	protected override void PlayUnitAddedSound (){
		base.PlayUnitAddedSound ();
		
		// Philosopher Sound:
		Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_join", gameObject);
	} // PlayUnitAddedSound()
	
	protected override void PlayUnitDiedSound (){
		Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_death", gameObject);
	} // PlayUnitDiedSound()
	
	/// <summary>
	/// Plays the leave clip only when playEffect is true.
	/// </summary>
	protected override void TodayIDisbanded (Actor actorToDisband, bool playEffect){
		if (playEffect) {
			Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_leave", gameObject);
		} // if we need to play effect
	} // TodayIDisbanded()
	
	protected override void PlayUnitHealedSound (){
		Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_heal", gameObject);
	} // PlayUnitHealedSound()
	
	protected override void PlayHitSoundEffect (){
		Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_atk", gameObject);
	} // PlayHitSoundEffect()
	
	public override void PlayCheerSoundEffect (){
		Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_celebrate", gameObject);
	} // PlayCheerSoundEffect()
	
	protected override void TodayIWasHit(Unit unitToBeHit){
		Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_hurt", gameObject);
	} // TodayIWasHit()
	
	/// <summary>
	/// Plays the celebrate clip, as PlayCheerSoundEffect does.
	/// </summary>
	protected override void TodayIKilled(Unit killer, Unit killed){
		Singleton<SoundManager>.Instance.PlaySound("Units/philosopher_1/sfx_philosopher_1_celebrate", gameObject);
	} // TodayIKilled()
} // Philosopher
