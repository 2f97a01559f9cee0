/*
 * When activated, the item records its use, logs a design event and puts every actor in the mob,
 * the leader included, into invulnerability mode for activeTime (10), before the base Activate.
 */
using UnityEngine;

public class ItemShield : Item {
	private float activeTime = 10f;
	
	public override void Activate()
	{
		Singleton<StatsManager>.Instance.ShieldUse();
		GA.API.Design.NewEvent("Item:Invulnerability");
		Actor[] actors = Singleton<GameManager>.Instance.GetMob().GetAllActorsAndLeader();
		foreach(Actor actor in actors)
		{
			actor.GetComponent<Unit>().SetInvulnerabilityMode(activeTime);
		}
		
		base.Activate ();
	}
    
    protected override void PlayPickUpSound()
    {
        Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_item_pickup_gold", this.gameObject);
    }
}
