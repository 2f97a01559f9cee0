using UnityEngine;

/// <summary>
/// Something a TriggerActivableArea switches on: it waits inactive in the scene and Activate turns
/// its object and itself on, so its Start runs then.
/// </summary>
public class Activable : MonoBehaviour
{
	public virtual void Activate()
	{
		gameObject.SetActive(true);
		enabled = true;
	}
}
