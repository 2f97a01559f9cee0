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
		if (Singleton<GameManager>.Instance.prefabs.fxs.ApolloRayoEntrePilares != null && Singleton<EffectsManager>.Instance != null)
		{
			Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.ApolloRayoEntrePilares, gameObject, 0f, true);
		}
	}
}
