using UnityEngine;
using UnitySteer;

/// <summary>
/// Because steering is a component moving can be stopped very easily
/// </summary>
public class SteerForTargetIfAvailable : Steering
{
	private void Awake()
	{
        // Bureaucrat gives a vehicle radius of 0.35 and 30 recalculations per second.
        SetSteeringSettings(SteeringSettings.Bureaucrat);
	}
	
	protected override Vector3 CalculateForce()
	{
        // Clearing Target stops this push without removing the component.
        if (Target != null)
        {
            return Vehicle.GetSeekVector(Target.position, 0.25f) * 50;          
        }
        return Vector3.zero;
	}
}
