/*
 * When activated, the item records its use, logs a design event and plays a sound. It then heals
 * every unit tagged Leader or Mobster within 4 units by 25 and removes any Plague component from
 * them, before the base Activate.
 */
using UnityEngine;

public class ItemHealing : Item {
	private float healingRadious = 4f;
	private float healingAmount = 25f;
	
	public override void Activate()
	{
		Singleton<StatsManager>.Instance.HealingUse();
		GA.API.Design.NewEvent("Item:Healing");
		Singleton<SoundManager>.Instance.PlaySound("Items/sfx_item_usemeat", this.gameObject);

		Collider[] colliders = Physics.OverlapSphere(this.gameObject.transform.position, healingRadious);
		foreach(Collider col in colliders)
		{
			if(col.tag == "Leader" || col.tag == "Mobster")
			{
				// Each Leader or Mobster collider needs a Unit component.
				col.gameObject.GetComponent<Unit>().HealDamage(healingAmount, true);
				if(col.gameObject.GetComponent<Plague>() != null)
				{
					// The plague's effect is removed before its component is destroyed.
					col.gameObject.GetComponent<Plague>().RemovePlagueEffect();
					Destroy(col.gameObject.GetComponent<Plague>());
				}
			}
		}
		
		base.Activate ();
	}
    
    protected override void PlayPickUpSound()
    {
        Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_item_pickup_meat", this.gameObject);
    }
}
