using UnityEngine;

/// <summary>
/// Base for mob units; activation wires the disband, hit and kill events to the overridable sound
/// hooks.
/// </summary>
public class RegularUnit: PlayerUnit {
	
	public override void Activate (bool playEffect){
		base.Activate (playEffect);

		// Subclass overrides of these three hooks are reached only through these subscriptions.
		OnDisband += TodayIDisbanded;
		OnBeingHit += TodayIWasHit;
		OnKill += TodayIKilled;
		
		// full health
		currentHealth = GetMaxHealth();
		
		if (playEffect) {
			Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadAnexada, gameObject, 0.0f, false);
			PlayUnitAddedSound();
			// A small upward push as the unit visibly joins.
			rigidbody.AddForce(0f, 40f, 0f);
		} // if we need to play effect
	} // Activate()
	
	// subclasses override this method to play their proper unit sound
	protected virtual void PlayUnitAddedSound(){
		Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_unit_acquire_gen_1", gameObject);
	} // PlayUnitAddedSound()
	
	// subclasses override this method to play their proper unit died sound
	protected virtual void PlayUnitDiedSound(){
	} // PlayUnitDiedSound()
	
	protected override void TodayIDied (Actor actorToDie){
		// The death sound plays before the base death handling.
		PlayUnitDiedSound();
		base.TodayIDied (actorToDie);
	} // TodayIDied()
	
	protected virtual void TodayIDisbanded (Actor actorToDisband, bool playEffect){
	} // TodayIDisbanded()
	
	protected virtual void TodayIWasHit(Unit unitToBeHit){
	} // TodayIWasHit()

	protected virtual void TodayIKilled(Unit killer, Unit killed){
	} // TodayIKilled()
	
	// MoralGauge search if a NPC
	protected override Vector3 GetMoralCenterPos (){
		// active moralcenter for unit
		return Singleton<GameManager>.Instance.GetMob().GetClosestMoralCenter(this.transform.position);
	} // GetMoralCenterPos()
	
	public override void Disband() {
		base.Disband ();
		// A disbanded unit leaves the Minimap layer, gets the mobless marker, and its own object
		// goes back to the Default layer.
		GlobalStuff.RemoveChildrenFromLayer(gameObject, LayerMask.NameToLayer("Minimap"));
		GlobalStuff.AddAndAdjustMiniMapMarker(gameObject, Singleton<GameManager>.Instance.prefabs.minimap.unitMobless);
		gameObject.layer = LayerMask.NameToLayer("Default");
	} // Disband()
} // RegularUnit
