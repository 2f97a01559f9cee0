using UnityEngine;

/// <summary>
/// The small health bar over a hurt mob unit (prefab fxs.barraVidaUnidades, on a child). PlayerUnit
/// scales scalableLifeBar in x with the health ratio and destroys its parent when healed.
/// </summary>
public class UnitLifeBar : MonoBehaviour
{
	public tk2dSprite scalableLifeBar;
}
