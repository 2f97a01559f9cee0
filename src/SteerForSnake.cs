/*
 * Seeks Target at speed factor 0.25, scaled by forceAdjustment. Returns zero when inactive or
 * without a target.
 */
using C5;
using UnityEngine;

/// <summary>
/// Steer towards a specific position.
/// </summary>
public class SteerForSnake : Steering
{
	[HideInInspector]
	public float forceAdjustment = 100;
	private float speedAdjustment = 0.25f;
	

	protected override Vector3 CalculateForce()
	{
		if (isActive && Target != null)
		{
			return Vehicle.GetSeekVector(Target.position, speedAdjustment) * forceAdjustment; 
		}
		return Vector3.zero;
	}
}
