// Stand-in for the Unity engine (UnityEngine.Physics: fixed-step simulation, queries on bounding boxes, trigger and collision messages), written from this game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each step moves the bodies, sorts the live colliders' world bounding boxes along x to find
	/// touching pairs, pushes overlapping solid pairs apart, and sends Enter, Stay and Exit
	/// messages by comparing this step's pairs with the last step's. The queries test the same
	/// boxes. Unity instead tests each collider's real shape, so here spheres and capsules collide
	/// and are hit as boxes, and a rotated box is as wide as the box that holds it.
	/// </summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		const float Skin = 0.01f;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		struct Entry
		{
			public Collider c;
			public Rigidbody rb;
			public Vector3 min, max;
			public int id;
			public bool trigger, dynamic;
		}

		struct Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		sealed class ByMinX : IComparer<Entry>
		{
			public int Compare(Entry a, Entry b)
			{
				return a.min.x.CompareTo(b.min.x);
			}
		}

		static int s_Seen = -1;
		static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
		static readonly List<RaycastHit> s_Hits = new List<RaycastHit>();
		static readonly List<Collider> s_Found = new List<Collider>();
		static readonly List<long> s_Dead = new List<long>();
		static readonly ByMinX s_ByMinX = new ByMinX();
		static readonly Comparison<RaycastHit> s_ByDistance = (x, y) => x.m_Distance.CompareTo(y.m_Distance);
		static readonly Dictionary<long, Pair> s_Ignored = new Dictionary<long, Pair>();
		static Dictionary<long, Pair> s_Pairs = new Dictionary<long, Pair>(), s_Prev = new Dictionary<long, Pair>();
		static Entry[] s_Entries = new Entry[256];
		static int s_Count, s_Steps;

		// Not Unity API: forget pairs, ignore rules and gravity changes (for EngineLoop.Reset).
		public static void ResetState()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			s_Pairs.Clear();
			s_Prev.Clear();
			s_Ignored.Clear();
			s_Colliders.Clear();
			s_Bodies.Clear();
			Array.Clear(s_Entries, 0, s_Entries.Length);
			s_Count = 0;
			s_Seen = -1;
		}

		// Not Unity API (later Unity has it): one fixed step, called by EngineLoop after FixedUpdate.
		public static void Simulate(float dt)
		{
			Refresh();
			for (int i = 0; i < s_Bodies.Count; i++)
			{
				Rigidbody rb = s_Bodies[i];
				if (rb != null && rb.gameObject.activeInHierarchy)
					rb.Step(dt);
			}
			Gather();
			Array.Sort(s_Entries, 0, s_Count, s_ByMinX);
			Dictionary<long, Pair> swap = s_Prev;
			s_Prev = s_Pairs;
			s_Pairs = swap;
			s_Pairs.Clear();
			for (int i = 0; i < s_Count; i++)
			{
				for (int j = i + 1; j < s_Count; j++)
				{
					ref Entry a = ref s_Entries[i];
					ref Entry b = ref s_Entries[j];
					if (b.min.x > a.max.x + Skin)
						break;
					if ((object)a.rb == (object)b.rb)
						continue;
					if (a.min.y > b.max.y + Skin || b.min.y > a.max.y + Skin || a.min.z > b.max.z + Skin || b.min.z > a.max.z + Skin)
						continue;
					long key = Key(a.id, b.id);
					if (s_Ignored.Count > 0 && IsIgnored(key, a.c, b.c))
						continue;
					Pair p;
					p.trigger = a.trigger || b.trigger;
					if (!p.trigger)
					{
						if (!a.dynamic && !b.dynamic)
							continue;
						Resolve(ref a, ref b);
					}
					p.a = a.id < b.id ? a.c : b.c;
					p.b = a.id < b.id ? b.c : a.c;
					s_Pairs[key] = p;
				}
			}
			Array.Clear(s_Entries, 0, s_Count);
			foreach (KeyValuePair<long, Pair> kv in s_Pairs)
			{
				Pair p = kv.Value, old;
				if (s_Prev.TryGetValue(kv.Key, out old))
				{
					if (old.trigger == p.trigger)
					{
						Send(p, p.trigger ? "OnTriggerStay" : "OnCollisionStay");
						continue;
					}
					Send(old, old.trigger ? "OnTriggerExit" : "OnCollisionExit");
				}
				Send(p, p.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			foreach (KeyValuePair<long, Pair> kv in s_Prev)
			{
				// Pairs whose collider was destroyed or switched off are dropped without Exit.
				if (!s_Pairs.ContainsKey(kv.Key) && kv.Value.a.Live && kv.Value.b.Live)
					Send(kv.Value, kv.Value.trigger ? "OnTriggerExit" : "OnCollisionExit");
			}
			if ((++s_Steps & 255) == 0 && s_Ignored.Count > 0)
			{
				foreach (KeyValuePair<long, Pair> kv in s_Ignored)
				{
					if (kv.Value.a == null || kv.Value.b == null)
						s_Dead.Add(kv.Key);
				}
				foreach (long k in s_Dead)
					s_Ignored.Remove(k);
				s_Dead.Clear();
			}
		}

		static void Refresh()
		{
			// The collider/body lists follow the engine's registry, re-read whenever the scene changed.
			if (s_Seen == EngineLoop.s_Version)
				return;
			s_Seen = EngineLoop.s_Version;
			s_Colliders.Clear();
			s_Bodies.Clear();
			foreach (Component c in EngineLoop.AllComponents)
			{
				if (c is Collider col)
					s_Colliders.Add(col);
				else if (c is Rigidbody rb)
					s_Bodies.Add(rb);
			}
		}

		static void Gather()
		{
			s_Count = 0;
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider c = s_Colliders[i];
				if (!c.Live)
					continue;
				if (s_Count == s_Entries.Length)
					Array.Resize(ref s_Entries, s_Count * 2);
				ref Entry e = ref s_Entries[s_Count++];
				Rigidbody rb = c.attachedRigidbody;
				e.c = c;
				e.rb = rb != null ? rb : null;
				e.id = c.GetInstanceID();
				e.trigger = c.isTrigger;
				e.dynamic = (object)e.rb != null && !rb.isKinematic;
				c.GetAabb(out e.min, out e.max);
			}
		}

		// Pushes the dynamic side(s) out along the axis of least penetration and stops their motion into the other.
		static void Resolve(ref Entry a, ref Entry b)
		{
			float px = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
			float py = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
			float pz = Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z);
			if (px <= 0f || py <= 0f || pz <= 0f)
				return;
			// A body is pushed up only off what it stands on: ground or scenery (no rigidbody) whose middle is below its
			// bottom, so bodies glide over seams between ground tiles. Otherwise out along x or z, as bodies on one
			// ground are: a hero made solid over the leader does not end up riding on him.
			bool above = (object)b.rb == null && a.min.y > (b.min.y + b.max.y) * 0.5f || (object)a.rb == null && b.min.y > (a.min.y + a.max.y) * 0.5f;
			int axis = above ? 1 : px <= pz ? 0 : 2;
			float depth = axis == 0 ? px : axis == 1 ? py : pz;
			float sign = Axis(a.min + a.max, axis) >= Axis(b.min + b.max, axis) ? 1f : -1f;
			bool ma = a.dynamic && !a.rb.Frozen(axis), mb = b.dynamic && !b.rb.Frozen(axis);
			float share = ma ? (mb ? 0.5f : 1f) : 0f;
			// The depth is split evenly between two free bodies whatever their masses, and only
			// the velocity into the other side is cut, so there is no bounce or friction. Unity
			// instead weighs the response by mass and applies the colliders' physic materials.
			if (ma)
				Push(ref a, axis, sign * depth * share);
			if (mb)
				Push(ref b, axis, -sign * depth * (1f - share));
		}

		static void Push(ref Entry e, int axis, float d)
		{
			Vector3 delta = WithAxis(Vector3.zero, axis, d);
			Transform t = e.rb.transform;
			t.position = t.position + delta;
			e.min = e.min + delta;
			e.max = e.max + delta;
			Vector3 v = e.rb.velocity;
			if (Axis(v, axis) * d < 0f)
				e.rb.velocity = WithAxis(v, axis, 0f);
		}

		static void Send(Pair p, string message)
		{
			if (p.trigger)
			{
				Deliver(p.a, message, p.b);
				Deliver(p.b, message, p.a);
			}
			else
			{
				Deliver(p.a, message, MakeCollision(p.a, p.b));
				Deliver(p.b, message, MakeCollision(p.b, p.a));
			}
		}

		// To the collider's GameObject and, when different, to its rigidbody's GameObject.
		static void Deliver(Collider self, string message, object arg)
		{
			if (!self.Live)
				return;
			GameObject go = self.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy)
				rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static Collision MakeCollision(Collider self, Collider other)
		{
			Vector3 amin, amax, bmin, bmax;
			self.GetAabb(out amin, out amax);
			other.GetAabb(out bmin, out bmax);
			Collision c = new Collision();
			c.m_Other = other;
			c.m_Point = new Vector3(Mid(amin.x, amax.x, bmin.x, bmax.x), Mid(amin.y, amax.y, bmin.y, bmax.y), Mid(amin.z, amax.z, bmin.z, bmax.z));
			return c;
		}

		static float Mid(float amin, float amax, float bmin, float bmax)
		{
			return (Math.Max(amin, bmin) + Math.Min(amax, bmax)) * 0.5f;
		}

		static long Key(int x, int y)
		{
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		static bool IsIgnored(long key, Collider a, Collider b)
		{
			Pair p;
			return s_Ignored.TryGetValue(key, out p) && (((object)p.a == a && (object)p.b == b) || ((object)p.a == b && (object)p.b == a));
		}

		static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		static Vector3 WithAxis(Vector3 v, int axis, float value)
		{
			if (axis == 0)
				v.x = value;
			else if (axis == 1)
				v.y = value;
			else
				v.z = value;
			return v;
		}

		internal static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Math.Min(Math.Max(p.x, min.x), max.x), Math.Min(Math.Max(p.y, min.y), max.y), Math.Min(Math.Max(p.z, min.z), max.z));
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (collider1 == null || collider2 == null)
				return;
			long key = Key(collider1.GetInstanceID(), collider2.GetInstanceID());
			if (!ignore)
			{
				s_Ignored.Remove(key);
				return;
			}
			Pair p;
			p.a = collider1;
			p.b = collider2;
			p.trigger = false;
			s_Ignored[key] = p;
		}

		// Unity 4: tests the colliders' bounding boxes, triggers included.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			Refresh();
			s_Found.Clear();
			float r2 = radius * radius;
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider c = s_Colliders[i];
				if (!c.Live || ((1 << c.gameObject.layer) & layerMask) == 0)
					continue;
				Vector3 min, max;
				c.GetAabb(out min, out max);
				Vector3 d = Clamp(position, min, max) - position;
				if (d.x * d.x + d.y * d.y + d.z * d.z <= r2)
					s_Found.Add(c);
			}
			Collider[] result = s_Found.ToArray();
			s_Found.Clear();
			return result;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Cast(origin, direction, maxDistance, layerMask, Vector3.zero, null);
			hitInfo = new RaycastHit();
			for (int i = 0; i < s_Hits.Count; i++)
			{
				if (hitInfo.m_Collider == null || s_Hits[i].m_Distance < hitInfo.m_Distance)
					hitInfo = s_Hits[i];
			}
			s_Hits.Clear();
			return hitInfo.m_Collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		// Hits come nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Cast(origin, direction, maxDistance, layerMask, Vector3.zero, null);
			return SortedHits();
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
		}

		// The body's solid colliders (their joint box) moved along direction; its own colliders are skipped.
		internal static RaycastHit[] SweepAll(Rigidbody body, Vector3 direction, float distance)
		{
			Refresh();
			bool any = false, solid = false;
			Vector3 min = Vector3.zero, max = Vector3.zero;
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider c = s_Colliders[i];
				if (!c.Live || (solid && c.isTrigger) || (object)c.attachedRigidbody != body)
					continue;
				Vector3 cmin, cmax;
				c.GetAabb(out cmin, out cmax);
				if (!any || (!solid && !c.isTrigger))
				{
					min = cmin;
					max = cmax;
				}
				else
				{
					min = new Vector3(Math.Min(min.x, cmin.x), Math.Min(min.y, cmin.y), Math.Min(min.z, cmin.z));
					max = new Vector3(Math.Max(max.x, cmax.x), Math.Max(max.y, cmax.y), Math.Max(max.z, cmax.z));
				}
				any = true;
				solid |= !c.isTrigger;
			}
			if (!any)
				return new RaycastHit[0];
			Cast((min + max) * 0.5f, direction, distance, DefaultRaycastLayers, (max - min) * 0.5f, body);
			return SortedHits();
		}

		static RaycastHit[] SortedHits()
		{
			s_Hits.Sort(s_ByDistance);
			RaycastHit[] result = s_Hits.ToArray();
			s_Hits.Clear();
			return result;
		}

		// Ray (or a box of half size grow) against every live collider's box; a box holding the start is not hit, as in Unity.
		static void Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Vector3 grow, Rigidbody skip)
		{
			Refresh();
			s_Hits.Clear();
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			if (len < 1e-9f)
				return;
			Vector3 d = direction * (1f / len);
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider c = s_Colliders[i];
				if (!c.Live || ((1 << c.gameObject.layer) & layerMask) == 0)
					continue;
				if ((object)skip != null && (object)c.attachedRigidbody == skip)
					continue;
				Vector3 min, max;
				c.GetAabb(out min, out max);
				float tn = float.NegativeInfinity, tf = float.PositiveInfinity;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					float o = Axis(origin, k), dk = Axis(d, k), lo = Axis(min, k) - Axis(grow, k), hi = Axis(max, k) + Axis(grow, k);
					if (Math.Abs(dk) < 1e-9f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / dk, t2 = (hi - o) / dk;
					if (t1 > t2)
					{
						float tmp = t1;
						t1 = t2;
						t2 = tmp;
					}
					if (t1 > tn)
						tn = t1;
					if (t2 < tf)
						tf = t2;
					miss = tn > tf;
				}
				if (miss || tn < 0f || tn > maxDistance)
					continue;
				RaycastHit h = new RaycastHit();
				h.m_Collider = c;
				h.m_Distance = tn;
				// The point is the ray's entry into the bounding box, clamped onto that box, not a
				// point on the collider's real surface as Unity gives.
				h.m_Point = Clamp(origin + d * tn, min, max);
				s_Hits.Add(h);
			}
		}
	}
}
