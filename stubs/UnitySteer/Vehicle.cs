// Stand-in for UnitySteer (Vehicle, AutonomousVehicle, with this project's GetSeekVector(Vector3, float), SetSteering, _moveDir), written from this game's calls.
using UnityEngine;

// A steered body. Its velocity is its Rigidbody's (when one is attached and not kinematic), otherwise its own.
public class Vehicle : MonoBehaviour
{
	public float MaxSpeed = 1;
	public float MaxForce = 10;
	public float Radius = 1;
	// Forces and steered velocity stay in the XZ plane; the vertical velocity is left to physics.
	public bool IsPlanar = true;
	// Direction of the last steered movement (unit length, zero until the vehicle has moved).
	public Vector3 _moveDir;
	protected Steering[] _steerings;
	private Radar _radar;
	private Vector3 _velocity;

	public Vector3 Position { get { return transform.position; } }

	public float Mass
	{
		get
		{
			Rigidbody body = GetComponent<Rigidbody>();
			return body != null && body.mass > 0 ? body.mass : 1;
		}
	}

	public Vector3 Velocity
	{
		get
		{
			Rigidbody body = GetComponent<Rigidbody>();
			return body != null && !body.isKinematic ? body.velocity : _velocity;
		}
		set
		{
			Rigidbody body = GetComponent<Rigidbody>();
			if (body != null && !body.isKinematic)
			{
				body.velocity = value;
			}
			_velocity = value;
		}
	}

	public float Speed { get { return Velocity.magnitude; } }

	public Radar Radar
	{
		get
		{
			if (_radar == null)
			{
				_radar = GetComponent<Radar>();
			}
			return _radar;
		}
	}

	// Re-reads the Steering components on this GameObject (each Steering calls this in its Start).
	public void SetSteering()
	{
		_steerings = GetComponents<Steering>();
	}

	// Force towards target: the offset to it minus the current velocity scaled by speedAdjustment
	// (1 = classic seek, 0 = pure offset). Planar vehicles ignore the height difference.
	public Vector3 GetSeekVector(Vector3 target, float speedAdjustment)
	{
		Vector3 force = (target - Position) - Velocity * speedAdjustment;
		if (IsPlanar)
		{
			force.y = 0;
		}
		return force;
	}

	public Vector3 PredictFuturePosition(float predictionTime)
	{
		return Position + Velocity * predictionTime;
	}

	// True when other is closer than minDistance, or within maxDistance and inside the cone
	// (cosMaxAngle) around this vehicle's heading.
	public bool IsInNeighborhood(Vehicle other, float minDistance, float maxDistance, float cosMaxAngle)
	{
		if (other == null || other == this)
		{
			return false;
		}
		Vector3 offset = other.Position - Position;
		float distance = offset.magnitude;
		if (distance < minDistance)
		{
			return true;
		}
		if (distance > maxDistance || distance == 0)
		{
			return false;
		}
		Vector3 forward = _moveDir != Vector3.zero ? _moveDir : transform.forward;
		return Vector3.Dot(forward, offset / distance) > cosMaxAngle;
	}
}

// Moves itself every physics step from the weighed forces of its enabled, started Steering components.
public class AutonomousVehicle : Vehicle
{
	protected void FixedUpdate()
	{
		if (_steerings == null)
		{
			SetSteering();
		}
		Vector3 force = Vector3.zero;
		bool steered = false;
		foreach (Steering steering in _steerings)
		{
			// Steerings get their Vehicle and Tick in Start; until then they are skipped.
			if (steering != null && steering.enabled && steering.Vehicle != null)
			{
				force += steering.WeighedForce;
				steered = true;
			}
		}
		if (IsPlanar)
		{
			force.y = 0;
		}
		// With no force the velocity is left alone, so other code (knock-backs, drag) keeps control.
		if (!steered || force == Vector3.zero)
		{
			return;
		}
		force = Vector3.ClampMagnitude(force, MaxForce);
		float dt = Time.fixedDeltaTime;
		Vector3 velocity = Velocity;
		float vertical = velocity.y;
		if (IsPlanar)
		{
			velocity.y = 0;
		}
		velocity = Vector3.ClampMagnitude(velocity + force / Mass * dt, MaxSpeed);
		if (velocity.sqrMagnitude > 1e-8f)
		{
			_moveDir = velocity.normalized;
		}
		if (IsPlanar)
		{
			velocity.y = vertical;
		}
		Velocity = velocity;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body == null || body.isKinematic)
		{
			transform.position += velocity * dt;
		}
	}
}
