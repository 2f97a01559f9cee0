/*
 * Produces a steering force that seeks Target while pushing away from nearby radar vehicles. The
 * mob is fetched from GameManager in Awake and fetched again in CalculateForce while still null.
 * With no mob, no vehicle or no target, or when inactive, the force is zero. The radius and angle
 * getters average three behaviour values weighted by _mob.
 */
using C5;
using UnityEngine;

/// <summary>
/// Steer towards a specific position.
/// </summary>
public class SteerForMob : Steering
{
	public LayerMask _layersChecked;

	private Mob myMob;
	
	private float forceAdjustment = 100;
	private float speedAdjustment = 0.25f;

	private float _separationMinRadius = 0.1f;
	private float _alignmentMinRadius = 0.1f;
	private float _cohesionMinRadius = 0.1f;
	
	private float _separationMaxRadius = 0.5f;
	private float _alignmentMaxRadius = 0.5f;
	private float _cohesionMaxRadius = 0.5f;

	private float _separationAngleCos = -0.707f;
	private float _alignmentAngleCos = 0.7f;
	private float _cohesionAngleCos = -0.15f;

	/// <summary>
	/// The Cos of the detection angle (in radians).
	/// </summary>
	public float AngleCos
	{
		get
		{
			// With all three weights at 1 this gives (-0.707 + 0.7 - 0.15) / 3, about -0.052.
			return (_separationAngleCos * _mob.separation_Weight + _alignmentAngleCos * _mob.alignmentWeight + _cohesionAngleCos * _mob.cohesionWeight)/3;
		}
	}

	//-------------------------------------------------------------------

	public LayerMask LayersChecked
	{
		get
		{
			return _layersChecked;
		}

		set
		{
			_layersChecked = value;
		}
	}

	

	//-------------------------------------------------------------------

	public float MinRadius
	{
		get
		{
			return (_separationMinRadius * _mob.separation_Weight + _alignmentMinRadius * _mob.alignmentWeight + _cohesionMinRadius * _mob.cohesionWeight)/3;
		}
	}
	

	public float MaxRadius
	{
		get
		{
			return (_separationMaxRadius*_mob.separation_Weight + _alignmentMaxRadius*_mob.alignmentWeight + _cohesionMaxRadius*_mob.cohesionWeight)/3;
		}
	}
	

	//-------------------------------------------------------------------

	void Awake()
	{
		SetSteeringSettings(SteeringSettings.Tortoise);
		myMob = Singleton<GameManager>.Instance.GetMob();
	}

	//-------------------------------------------------------------------

	protected override Vector3 CalculateForce()
	{
		if (myMob == null)
		{
			myMob = Singleton<GameManager>.Instance.GetMob();
			if (myMob == null)
			{
				return Vector3.zero;
			}
		}

		if (isActive && Target != null)
		{
			Vector3 repulsiveForce = Vector3.zero;
			int numInfluenceAgents = 0;
			if (Vehicle == null)
			{
				return Vector3.zero;
			}
			// Only the first three entries of the radar list contribute, in list order.
			for (int i = 0; i < this.Vehicle.Radar.Vehicles.Count && i < 3; i++)
			{
				Vehicle v = this.Vehicle.Radar.Vehicles[i];
				// Force is opposite to the vehicle vector
				Vector3 vehicleVector = v.Position - Vehicle.Position;
				float sqrDist = Vector3.Dot(vehicleVector, vehicleVector);
				// Dividing by the negated squared distance points the vector away and leaves it
				// length 1/distance, so a neighbour 2 units off adds 0.5.
				repulsiveForce += vehicleVector / (-1 * sqrDist);
				numInfluenceAgents++;
			}
			//If any other agents in sight, clamp down on movement
			if (numInfluenceAgents > 0)
			{
				repulsiveForce /= numInfluenceAgents;
				// Normalising keeps only the direction, so the repulsion has length 1 whatever the
				// neighbour count.
				repulsiveForce.Normalize();
			}

			// The seek part is multiplied by forceAdjustment (100), while the repulsion is
			// multiplied only by separation_Weight.
			Vector3 force = repulsiveForce * _mob.separation_Weight + Vehicle.GetSeekVector(Target.position, speedAdjustment) * forceAdjustment;

			return force;
		}

		return Vector3.zero;
	}
}
