using UnityEngine;

/// <summary>
/// The ray from an intact pillar to Apollo while he channels; its object is destroyed when the
/// channel ends.
/// </summary>
public class PilarRayFX : MonoBehaviour
{
	/// <summary>
	/// Plays the ray effect on this object, turned toward target.
	/// </summary>
	public void Initialize(Vector3 target)
	{
		transform.LookAt(target);
		if (Unit.Fxs != null && Unit.Fxs.ApolloRayoEntrePilares != null && Singleton<EffectsManager>.Instance != null)
		{
			Singleton<EffectsManager>.Instance.PlayEffect(Unit.Fxs.ApolloRayoEntrePilares, gameObject, 0f, true);
		}
	}
}
