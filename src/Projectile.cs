/*
 * Provides OnDestruction, which subclasses raise through TodayIWasDestroyed when they end.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public GameObjectEventHandler OnDestruction;

	protected void TodayIWasDestroyed(GameObject destroyedGameObject)
	{
		if (OnDestruction != null)
		{
			OnDestruction(destroyedGameObject);
		}
	}
}
