/*
 * Enemy that targets a visible leader and, when attacking, damages every visible mobster and
 * leader within its attack radius. FindAreaAttackTargets refills the areaAttackTargets list that
 * AttackTarget then walks, so the list reflects only the latest attack.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeaGiant : Enemy
{

	// Use this for initialization
	void Start ()
	{
		// The list must exist before FindAreaAttackTargets runs, since that method clears it
		// rather than creating it.
		areaAttackTargets = new List<IDestructible>();
	}

	public override IDestructible FindTarget(){
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, threatRadius);
		foreach (Collider hitCollider in hitColliders) {
			if (hitCollider.gameObject.tag == "Leader") {
				Unit myUnit = hitCollider.gameObject.GetComponent<Unit> ();
				// Returns the first non-stealthed leader found in the overlap; while blinded
				// nothing qualifies, so null is returned.
				if( !myUnit.IsStealthModeActive() && !isBlinded ){
					return myUnit;
				}
			}
		}
		return null;
	}

	public override void FindAreaAttackTargets(float range){
		areaAttackTargets.Clear ();
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, range);
		foreach (Collider hitCollider in hitColliders) {
			if (hitCollider.gameObject.tag == "Mobster" || hitCollider.gameObject.tag == "Leader") {
				Unit myUnit = hitCollider.gameObject.GetComponent<Unit> ();
				if( !myUnit.IsStealthModeActive() && !isBlinded ){
					areaAttackTargets.Add (myUnit);
				}
			}
		}
	}

	public override void AttackTarget()
	{
		FindAreaAttackTargets(GetAttackRadius());
		foreach(IDestructible target in areaAttackTargets){
			// Damage is rolled per target, so each victim may take a different amount.
			float damage = CalcDamage();
			target.TakeDamage((Unit)this, damage, false);
		}

		// The area effect and strong camera shake play even when no target was hit.
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.enemigoGolpeaArea, this.gameObject, 0f, false);
		
		Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
	}
}
