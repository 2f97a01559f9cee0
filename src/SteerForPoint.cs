using UnityEngine;

/// <summary>
/// Steer towards a specific position.
/// </summary>
public class SteerForPoint : Steering
{
	public Vector3 TargetPoint;

	void Awake()
	{
		// A zero point counts as unset and becomes the starting position.
		if (TargetPoint == Vector3.zero)
		{
			TargetPoint = transform.position;
		}
	}

	protected override Vector3 CalculateForce()
	{
		return Vehicle.GetSeekVector(TargetPoint, 1f);
	}
}
