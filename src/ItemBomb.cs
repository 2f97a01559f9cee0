/*
 * When activated, the bomb records its use in StatsManager, logs a design event through GA, and
 * plays an explosion effect, a strong camera shake and a sound. It then damages every enemy, and
 * every prop not yet destroyed, within its radius, and finishes with the base Activate.
 */
using UnityEngine;

public class ItemBomb : Item {
	/// <summary>
	/// Radius of the overlap sphere, in world units, around the bomb's position.
	/// </summary>
	private float explosionRadious = 1.5f;
	/// <summary>
	/// Damage dealt to each enemy or prop caught in the sphere.
	/// </summary>
	private float explosionDamage = 300;
	
	public override void Activate()
	{
		Singleton<StatsManager>.Instance.BombUse();
		GA.API.Design.NewEvent("Item:Bomb");
		Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.itemBomba, this.gameObject);
		Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
		Singleton<SoundManager>.Instance.PlaySound("Items/sfx_item_usebomb", this.gameObject);
		
		Collider[] colliders = Physics.OverlapSphere(this.gameObject.transform.position, explosionRadious);
		foreach(Collider col in colliders)
		{
			if(col.tag == "Enemy")
			{
				// Enemies take damage with a null attacker; every collider tagged Enemy needs a
				// Unit component.
				if(col.gameObject.GetComponent<Unit>().TakeDamage(null, explosionDamage, false) == AttackResult.Kill)
				{
                }
			}
			else if(col.tag == "Prop")
			{
				IDestructible prop = col.gameObject.GetComponent(typeof(IDestructible)) as IDestructible;
				// Props already destroyed are skipped, so a prop is reported to the mob only when
				// this blast kills it.
				if(prop.isDestroyed() == false)
				{
					AttackResult res = prop.TakeDamage(null, explosionDamage, false);
					// Both normal and critical kills notify the mob that the prop was destroyed.
					if(res == AttackResult.Kill || res == AttackResult.CriticalKill)
					{
						Singleton<GameManager>.Instance.GetMob().NotifyPropDestroyed(prop.GetGameObject().GetComponent<Prop>());
					}
				}
			}
		}
		
		// The base Activate runs last, after every effect and all damage above.
		base.Activate ();
	}
    
    protected override void PlayPickUpSound()
    {
        Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_item_pickup_bomb", this.gameObject);
    }
}
