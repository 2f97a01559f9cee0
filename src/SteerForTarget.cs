using UnityEngine;
using UnitySteer;

/// <summary>
/// Tell vehicle to move to the target.
/// </summary>
public class SteerForTarget : Steering
{
	/// <summary>
	/// Target must already be set when this component wakes, for example in the Inspector.
	/// AddComponent runs Awake at once, so calling SetTarget afterwards is too late.
	/// </summary>
	private void Awake()
	{
		if (Target == null)
		{
			Destroy(this);
			throw new System.Exception("SteerForTarget need a target transform. Dying.");
		}
	}
	
	protected override Vector3 CalculateForce()
	{
		return Vehicle.GetSeekVector(Target.position, 1.0f);
    }
}
