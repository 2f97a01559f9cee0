using UnityEngine;
using System;

/// <summary>
/// Relays every destroyed prop (Prop.TakeDamage) to its listeners (OracleTent, PropDropTrigger).
/// </summary>
public class PropManager : Singleton<PropManager>
{
	public event PropEventHandler OnPropDestroyed;

	public int destroyedPropCount;

	public void NotifyPropDestroyed(Prop prop)
	{
		destroyedPropCount++;
		if (OnPropDestroyed == null)
		{
			return;
		}
		// Listeners that were destroyed with their scene and never unsubscribed are dropped first.
		foreach (Delegate handler in OnPropDestroyed.GetInvocationList())
		{
			UnityEngine.Object target = handler.Target as UnityEngine.Object;
			if (handler.Target is UnityEngine.Object && target == null)
			{
				OnPropDestroyed -= (PropEventHandler)handler;
			}
		}
		if (OnPropDestroyed != null)
		{
			OnPropDestroyed(prop);
		}
	}
}
