// Stand-in for the Unity engine (UnityEngine physics value types: ForceMode, RigidbodyConstraints, RaycastHit, ContactPoint, Collision), written from this game's calls.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point, m_Normal;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point, m_Normal;
		internal Collider m_This, m_Other;

		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public Collider thisCollider { get { return m_This; } }
		public Collider otherCollider { get { return m_Other; } }
	}

	// What OnCollisionEnter/Stay/Exit receive; seen from one side of the pair.
	public class Collision
	{
		internal Collider m_This, m_Other;
		internal Vector3 m_RelativeVelocity, m_Point, m_Normal;
		ContactPoint[] m_Contacts;

		public Collider collider { get { return m_Other; } }
		public GameObject gameObject { get { return m_Other != null ? m_Other.gameObject : null; } }
		public Transform transform { get { return m_Other != null ? m_Other.transform : null; } }
		public Rigidbody rigidbody { get { return m_Other != null ? m_Other.attachedRigidbody : null; } }
		public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }

		public ContactPoint[] contacts
		{
			get
			{
				if (m_Contacts == null)
				{
					ContactPoint c = new ContactPoint();
					c.m_Point = m_Point;
					c.m_Normal = m_Normal;
					c.m_This = m_This;
					c.m_Other = m_Other;
					m_Contacts = new ContactPoint[] { c };
				}
				return m_Contacts;
			}
		}
	}
}
