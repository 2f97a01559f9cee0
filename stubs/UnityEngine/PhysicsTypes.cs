// Stand-in for the Unity engine (UnityEngine physics value types: ForceMode, RigidbodyConstraints, RaycastHit, ContactPoint, Collision), written from this game's calls.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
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
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point;

		public Vector3 point { get { return m_Point; } }
	}

	// What OnCollisionEnter/Stay/Exit receive; seen from one side of the pair.
	public class Collision
	{
		internal Collider m_Other;
		internal Vector3 m_Point;
		ContactPoint[] m_Contacts;

		public Collider collider { get { return m_Other; } }
		public GameObject gameObject { get { return m_Other != null ? m_Other.gameObject : null; } }

		public ContactPoint[] contacts
		{
			get
			{
				if (m_Contacts == null)
				{
					ContactPoint c = new ContactPoint();
					c.m_Point = m_Point;
					m_Contacts = new ContactPoint[] { c };
				}
				return m_Contacts;
			}
		}
	}
}
