/*
 * Steers toward Target while pushing away from nearby vehicles on the chosen layers.
 * CalculateForce averages an away-from-neighbor push over radar neighbors inside a radius band and
 * view cone, normalizes it, weights it by the mob's separation weight and adds a scaled seek
 * toward the target. SetMob must run before a force is calculated, since the band and cone read
 * the mob's weights.
 */
using UnityEngine;
using UnitySteer;

/// <summary>
/// Test unit that use pseudo separation technic from Reynolds to avoid another Units but help  to follow defined target.
/// </summary>
public class SteerForTest : Steering
{
	public LayerMask _layersChecked;
	[HideInInspector]
	public float forceAdjustment = 100f;
	private float speedAdjustment = .25f;
	private float _separationMinRadius = .3f;
	private float _alignmentMinRadius = .3f;
	private float _cohesionMinRadius = .3f;
	
	private float _separationMaxRadius = 1.5f;
	private float _alignmentMaxRadius = 1.5f;
	private float _cohesionMaxRadius = 1.5f;
	
	private float _separationAngleCos = -0.707f; //cos(135)
	private float _alignmentAngleCos = 0.7f;
	private float _cohesionAngleCos = -0.15f;
	
    /// <summary>
    /// Blend of the three angle cosines by the mob's weights, divided by 3; with all weights 1 it
    /// is (-0.707 + 0.7 - 0.15) / 3 ≈ -0.052.
    /// </summary>
    public float AngleCos 
    {
        get { 
        return  (_separationAngleCos * _mob.separation_Weight + _alignmentAngleCos * _mob.alignmentWeight + _cohesionAngleCos * _mob.cohesionWeight) / 3;
        }
    }
    public LayerMask LayersChecked { get { return _layersChecked; } set { _layersChecked = value; } }
    /// <summary>
    /// With all weights 1 this gives 0.3, and MaxRadius gives 1.5.
    /// </summary>
    public float MinRadius {
        get
        {
            return (_separationMinRadius * _mob.separation_Weight + _alignmentMinRadius * _mob.alignmentWeight + _cohesionMinRadius * _mob.cohesionWeight) / 3 ;
        }
    }
    public float MaxRadius { 
        get
        {
            return (_separationMaxRadius * _mob.separation_Weight + _alignmentMaxRadius * _mob.alignmentWeight + _cohesionMaxRadius * _mob.cohesionWeight) / 3;
        }
    }

    private void Awake()
	{
        SetSteeringSettings(SteeringSettings.Tortoise);
	}

	protected override Vector3 CalculateForce()
	{
        if (isActive && Target != null)
        {
            Vector3 avg = Vector3.zero;
            int count = 0;
            if (Vehicle == null)
            {
                return Vector3.zero;
            }
            for (int i = 0; i < Vehicle.Radar.Vehicles.Count; ++i)
            {
                var neighbor = Vehicle.Radar.Vehicles[i]; // closeby vehicle
                // Tests the neighbor's layer bit against the mask; layer 8 checks bit 256.
                if (((1 << neighbor.gameObject.layer) & _layersChecked) == 0)
                {
                    continue; // only consider vehicles in the specified layers
                }
                if (Vehicle.IsInNeighborhood(neighbor, MinRadius, MaxRadius, AngleCos))
                {
                    Vector3 dir = neighbor.Position - Vehicle.Position;
                    // len is the squared distance, so dir / -len points away with length
                    // 1/distance: a neighbor 2 units off adds length 0.5.
                    float len = Vector3.Dot(dir, dir);
                    // accumulate the direction
                    avg += dir / -len;
                    count++;
                }
            }
            // With no neighbors avg stays zero and only the seek force remains.
            if (count > 0)
            {         
                avg /= count; // get the AVG
                avg.Normalize(); // normalize the result (Optional)
            }
            // The separation term has length at most the separation weight, while the seek term is
            // multiplied by forceAdjustment (100 by default).
            return (avg * _mob.separation_Weight) + (Vehicle.GetSeekVector(Target.position, speedAdjustment) * forceAdjustment); 
        }
        else
            return Vector3.zero;
    }
}
