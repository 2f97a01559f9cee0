using UnityEngine;

/// <summary>
/// Relays every destroyed prop (Prop.TakeDamage) to its listeners (OracleTent, PropDropTrigger).
/// </summary>
public class PropManager : Singleton<PropManager>
{
	public event PropEventHandler OnPropDestroyed;

	public void NotifyPropDestroyed(Prop prop)
	{
		if (OnPropDestroyed == null)
		{
			return;
		}
		// Listeners that were destroyed with their scene and never unsubscribed are skipped.
		foreach (PropEventHandler handler in OnPropDestroyed.GetInvocationList())
		{
			if (!Mob.IsDeadTarget(handler))
			{
				handler(prop);
			}
		}
	}
}
