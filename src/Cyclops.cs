/*
 * Declares an Enemy subtype whose only change is a heavier hit reaction: it shows a damage number,
 * plays a strike effect on the target and shakes the camera strongly.
 */
using UnityEngine;

public class Cyclops : Enemy
{
	protected override void PlayHitEffect (GameObject target, float hitDamage, bool critical)
	{
		// The damage is rounded for display, so 12.6 shows as 13.
		Singleton<EffectsManager>.Instance.PlayNumberEffect(Singleton<GameManager>.Instance.prefabs.fxs.enemigoAtacaNumero, gameObject, Mathf.RoundToInt(hitDamage));
		Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.enemigoGolpea, target, 0, false);
		Singleton<GameManager> .Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
	}
}
