using UnityEngine;

/// <summary>
/// Keeps a unit's sprite turned to the main camera while active (switched off while the unit is
/// carried or falls).
/// </summary>
public class Billboard : MonoBehaviour
{
	public bool isActive = true;

	private void LateUpdate()
	{
		if (isActive && Camera.main != null)
		{
			transform.rotation = Camera.main.transform.rotation;
		}
	}
}
