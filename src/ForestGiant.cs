/*
 * An enemy that chases the first visible Leader or Mobster in OverlapSphere order, without sorting
 * by distance. Each attack refills areaAttackTargets with every Mobster, Leader, and Prop within
 * the attack radius. It then damages each one and plays an area effect and a strong camera shake.
 * Taking damage also clears its blindness.
 */
using UnityEngine;
using System.Collections.Generic;
public class ForestGiant : Enemy{
	void Start(){
		// The list must exist before FindAreaAttackTargets clears it on the first attack.
		areaAttackTargets = new List<IDestructible>();
    }

	public override IDestructible FindTarget()
	{

		Collider[] close_objects = Physics.OverlapSphere (gameObject.transform.position, threatRadius);
		
		foreach (Collider close_object in close_objects) 
		{
			if(close_object.gameObject.tag == "Leader" || close_object.gameObject.tag == "Mobster"){
				Unit unit = close_object.gameObject.GetComponent<Unit>();
				// Returns as soon as one match is found. When blinded, no match is possible, so it
				// returns null.
				if(!unit.IsStealthModeActive() && !isBlinded)	return unit;
			}
			
		}
		
		return null;
	}

	public override void FindAreaAttackTargets(float range){
		
		// Clearing first keeps targets from a previous attack from being hit again.
		areaAttackTargets.Clear ();
		
		Collider[] close_objects = Physics.OverlapSphere (gameObject.transform.position, range);
		
		foreach (Collider close_object in close_objects) {
			if (close_object.gameObject.tag == "Mobster" || close_object.gameObject.tag == "Leader" || close_object.gameObject.tag == "Prop") {
				Unit closeUnit = close_object.gameObject.GetComponent<Unit> ();
				if (closeUnit != null) {
					if(!closeUnit.IsStealthModeActive() && !isBlinded)	areaAttackTargets.Add (closeUnit);
				} else {
					// A tagged object with no Unit is treated as a Prop and added without the
					// stealth or blindness check.
					areaAttackTargets.Add (close_object.gameObject.GetComponent<Prop> ());
				}
			}
		}
	}

	public override void AttackTarget(){

		FindAreaAttackTargets(GetAttackRadius());
		
		foreach (IDestructible unit in areaAttackTargets) {
			// Damage is calculated separately for each target instead of once per swing.
			float damage = CalcDamage();
			unit.TakeDamage(this, damage,false);
		}

		Singleton<EffectsManager>.Instance.PlayUnparentedEffect( Singleton<GameManager>.Instance.prefabs.fxs.enemigoGolpeaArea, gameObject );
		Singleton<GameManager>.Instance.GetCameraController().PlayAnim( CameraAnims.CameraShakeStrong );
	}

	protected override void PlayDeathSound(){
		SoundManager.Instance.PlaySound("Enemies/savageGigantes/sfx_enemy_SavageGigantes_death", gameObject);
	}
	protected override void TakeDamageState(){
		SoundManager.Instance.PlaySound("Enemies/savageGigantes/sfx_enemy_SavageGigantes_hurt", gameObject);
		// Being hurt ends blindness, so the next FindTarget can find targets again.
		isBlinded = false;
		if (!isPlayingColorAnim) StartCoroutine(PlayColorAnim(Color.red));
	}

	protected override void PlayMoveSound(){
		SoundManager.Instance.PlaySound("Enemies/savageGigantes/sfx_enemy_SavageGigantes_footstep", gameObject);
	}
}
