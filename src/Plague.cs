using UnityEngine;
using System.Collections;

/// <summary>
/// Plague put on a mobster by a plague rock: a looping effect and damage through defense every
/// second until the unit dies or the healing item cures it.
/// </summary>
public class Plague : MonoBehaviour
{
	private const float DAMAGE = 2f;
	private const float INTERVAL = 1f;

	private ParticleSystem plagueEffect;

	private void Start()
	{
		if (Singleton<GameManager>.Instance.prefabs.fxs.plague != null && Singleton<EffectsManager>.Instance != null)
		{
			Singleton<EffectsManager>.Instance.PlayEffect(out plagueEffect, Singleton<GameManager>.Instance.prefabs.fxs.plague, gameObject, 0f, true);
		}
		StartCoroutine(PlagueRoutine());
	}

	private IEnumerator PlagueRoutine()
	{
		Unit unit = GetComponent<Unit>();
		while (unit != null && !unit.isDestroyed())
		{
			yield return new WaitForSeconds(INTERVAL);
			if (unit == null || unit.isDestroyed())
			{
				break;
			}
			Unit.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadRecibeDanioPlaga, gameObject);
			unit.TakeDamage(null, DAMAGE, true);
		}
		RemovePlagueEffect();
	}

	public void RemovePlagueEffect()
	{
		if (plagueEffect != null)
		{
			Destroy(plagueEffect.gameObject);
			plagueEffect = null;
		}
	}

	private void OnDestroy()
	{
		RemovePlagueEffect();
	}
}
