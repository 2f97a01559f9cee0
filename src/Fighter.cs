/*
 * Gives the Fighter unit its stats and its sounds. Every sound hook from RegularUnit plays one of
 * two soldier voice sets, chosen only by prefabIndex, through the SoundManager singleton on this
 * game object.
 */
using UnityEngine;

public class Fighter : RegularUnit {
	
	/// <summary>
	/// Prefab indices below 2 use the soldier_1 clips and 2 and above use soldier_2; for example,
	/// index 1 gives soldier_1 and index 3 gives soldier_2.
	/// </summary>
	private const int SINDEX = 2;
	
	void Start () {
		SetBasicStats (UnitTypes.Fighter, false);
	} // Start ()
	
	/// <summary>
	/// The base generic acquire sound plays first, then the soldier join line.
	/// </summary>
	protected override void PlayUnitAddedSound (){
		base.PlayUnitAddedSound ();
		Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_join":"Units/soldier_2/sfx_soldier_2_join", gameObject);
	} // PlayUnitAddedSound()
	
	protected override void PlayUnitDiedSound (){
		Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_death":"Units/soldier_2/sfx_soldier_2_death", gameObject);
	} // PlayUnitDiedSound()
	
	/// <summary>
	/// Plays the leave clip only when the disband asks for an effect.
	/// </summary>
	protected override void TodayIDisbanded (Actor actorToDisband, bool playEffect){
		if (playEffect) {
			Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_leave":"Units/soldier_2/sfx_soldier_2_leave", gameObject);
		} // if we need to play effect
	} // TodayIDisbanded()
	
	protected override void PlayUnitHealedSound (){
		Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_heal":"Units/soldier_2/sfx_soldier_2_heal", gameObject);
	} // PlayUnitHealedSound()
	
	protected override void PlayHitSoundEffect (){
		Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_atk":"Units/soldier_2/sfx_soldier_2_atk", gameObject);
	} // PlayHitSoundEffect()
	
	public override void PlayCheerSoundEffect (){
		Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_celebrate":"Units/soldier_2/sfx_soldier_2_celebrate", gameObject);
	} // PlayCheerSoundEffect()
	
	protected override void TodayIWasHit(Unit unitToBeHit){
		Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_hurt":"Units/soldier_2/sfx_soldier_2_hurt", gameObject);
	} // TodayIWasHit()
	
	/// <summary>
	/// The kill event plays the same celebrate clip as PlayCheerSoundEffect.
	/// </summary>
	protected override void TodayIKilled(Unit killer, Unit killed){
		Singleton<SoundManager>.Instance.PlaySound(prefabIndex<SINDEX?"Units/soldier_1/sfx_soldier_1_celebrate":"Units/soldier_2/sfx_soldier_2_celebrate", gameObject);
	} // TodayIKilled()
} // Fighter
