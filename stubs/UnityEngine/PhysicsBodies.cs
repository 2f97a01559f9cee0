// Stand-in for the Unity engine (UnityEngine.Rigidbody and the colliders), written from this game's calls.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Moves each non-kinematic body once per fixed step when the physics step calls it, and gives
	/// each collider a world bounding box from its transform and size. The contact tests and
	/// queries use these boxes in place of the colliders' shapes, unlike Unity, which uses the true
	/// shapes.
	/// </summary>
	public class Rigidbody : Component
	{
		[SerializeField] float m_Mass = 1f;
		[SerializeField] float m_AngularDrag = 0.05f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		Vector3 m_Velocity, m_AngularVelocity, m_Accel, m_DeltaV, m_AngAccel, m_DeltaW;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public float mass { get { return m_Mass; } set { m_Mass = value > 1e-7f ? value : 1e-7f; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z), ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Accel += force * (1f / m_Mass); break;
				case ForceMode.Acceleration: m_Accel += force; break;
				case ForceMode.Impulse: m_DeltaV += force * (1f / m_Mass); break;
			}
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.TransformDirection(force), mode);
		}

		// The inertia is taken as the mass: there is no shape-dependent inertia tensor.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: m_AngAccel += torque * (1f / m_Mass); break;
				case ForceMode.Acceleration: m_AngAccel += torque; break;
				case ForceMode.Impulse: m_DeltaW += torque * (1f / m_Mass); break;
			}
		}

		public RaycastHit[] SweepTestAll(Vector3 direction, float distance = float.PositiveInfinity)
		{
			return Physics.SweepAll(this, direction, distance);
		}

		internal bool Frozen(int axis)
		{
			return ((int)constraints & (2 << axis)) != 0;
		}

		// One fixed step: forces and gravity to velocity, Unity's linear drag, freeze masks, then the move.
		internal void Step(float dt)
		{
			Vector3 zero = Vector3.zero;
			if (isKinematic)
			{
				m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = zero;
				return;
			}
			Vector3 a = useGravity ? m_Accel + Physics.gravity : m_Accel;
			Vector3 v = m_Velocity + m_DeltaV + a * dt;
			Vector3 w = m_AngularVelocity + m_DeltaW + m_AngAccel * dt;
			m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = zero;
			float k = 1f - drag * dt;
			v = v * (k > 0f ? k : 0f);
			k = 1f - m_AngularDrag * dt;
			w = w * (k > 0f ? k : 0f);
			int c = (int)constraints;
			if ((c & 2) != 0) v.x = 0f;
			if ((c & 4) != 0) v.y = 0f;
			if ((c & 8) != 0) v.z = 0f;
			if ((c & 16) != 0) w.x = 0f;
			if ((c & 32) != 0) w.y = 0f;
			if ((c & 64) != 0) w.z = 0f;
			float wm = (float)Math.Sqrt(w.x * w.x + w.y * w.y + w.z * w.z);
			if (wm > 7f)
			{
				w = w * (7f / wm);
				wm = 7f;
			}
			m_Velocity = v;
			m_AngularVelocity = w;
			Transform t = transform;
			if (v.x != 0f || v.y != 0f || v.z != 0f)
				t.position = t.position + v * dt;
			if (wm > 1e-6f)
			{
				float half = wm * dt * 0.5f, s = (float)Math.Sin(half) / wm;
				t.rotation = new Quaternion(w.x * s, w.y * s, w.z * s, (float)Math.Cos(half)) * t.rotation;
			}
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		public Bounds bounds
		{
			get
			{
				Vector3 min, max;
				GetAabb(out min, out max);
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Vector3 min, max;
			GetAabb(out min, out max);
			return Physics.Clamp(position, min, max);
		}

		internal abstract Vector3 LocalCenter { get; }

		// Half extents in the collider's own (rotated) frame, given the absolute lossy scale.
		internal abstract Vector3 ScaledExtents(Vector3 s);

		internal bool Live
		{
			get { return enabled && this != null && gameObject.activeInHierarchy; }
		}

		// World axis-aligned box from the transform's position, rotation and lossy scale.
		internal void GetAabb(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 ls = t.lossyScale;
			Quaternion q = t.rotation;
			bool turned = q.x != 0f || q.y != 0f || q.z != 0f;
			Vector3 lc = LocalCenter;
			Vector3 c = t.position;
			if (lc.x != 0f || lc.y != 0f || lc.z != 0f)
			{
				lc = new Vector3(lc.x * ls.x, lc.y * ls.y, lc.z * ls.z);
				c = c + (turned ? q * lc : lc);
			}
			Vector3 e = ScaledExtents(new Vector3(Math.Abs(ls.x), Math.Abs(ls.y), Math.Abs(ls.z)));
			if (turned && !(this is SphereCollider))
			{
				Vector3 ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
				e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			}
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }

		internal override Vector3 ScaledExtents(Vector3 s)
		{
			return new Vector3(Math.Abs(size.x) * s.x * 0.5f, Math.Abs(size.y) * s.y * 0.5f, Math.Abs(size.z) * s.z * 0.5f);
		}
	}

	// Centred on its transform (the game sets no center).
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return Vector3.zero; } }

		internal override Vector3 ScaledExtents(Vector3 s)
		{
			float r = Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z));
			return new Vector3(r, r, r);
		}
	}

	// Unity's default capsule: centred, upright (Y axis), 2 high (the game sets only the radius).
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return Vector3.zero; } }

		internal override Vector3 ScaledExtents(Vector3 s)
		{
			float r = Math.Abs(radius) * Math.Max(s.x, s.z);
			return new Vector3(r, Math.Max(s.y, r), r);
		}
	}
}
