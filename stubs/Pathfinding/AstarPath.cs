// Stand-in for the A* Pathfinding Project (AstarPath, Seeker, Path, OnPathDelegate, SimpleSmoothModifier), written from this game's calls.
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

// Holds the graphs; the last one woken is the active instance. Scans and updates run at once on the calling thread.
public class AstarPath : MonoBehaviour
{
	private static AstarPath _active;
	[System.NonSerialized] public AstarData astarData = new AstarData();

	public static AstarPath activeInstance
	{
		get
		{
			if (_active == null)
			{
				_active = FindObjectOfType<AstarPath>();
			}
			return _active;
		}
	}

	protected void Awake()
	{
		_active = this;
	}

	protected void OnDestroy()
	{
		if (_active == this)
		{
			_active = null;
		}
	}

	public void Scan()
	{
		foreach (NavGraph graph in astarData.graphs)
		{
			graph.Scan();
		}
	}

	// Rechecks the nodes under bounds (in the XZ plane) against the colliders.
	public void UpdateGraphs(Bounds bounds)
	{
		foreach (NavGraph graph in astarData.graphs)
		{
			graph.UpdateArea(bounds);
		}
	}

	// Searches the graph nearest to the start point (not a Unity/A* API call of the game; used by Seeker).
	public void FindPath(Path p, Vector3 start, Vector3 end)
	{
		GridGraph best = null;
		float bestDistance = float.MaxValue;
		foreach (NavGraph graph in astarData.graphs)
		{
			GridGraph grid = graph as GridGraph;
			float d = grid != null ? grid.DistanceTo(start) : float.MaxValue;
			if (d < bestDistance)
			{
				best = grid;
				bestDistance = d;
			}
		}
		if (best == null)
		{
			p.error = true;
			return;
		}
		best.Search(p, start, end);
	}
}

// Requests paths; the callback runs before StartPath returns, after this GameObject's enabled modifiers.
public class Seeker : MonoBehaviour
{
	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
	{
		Path p = new Path();
		AstarPath astar = AstarPath.activeInstance;
		if (astar == null)
		{
			p.error = true;
		}
		else
		{
			astar.FindPath(p, start, end);
		}
		if (!p.error)
		{
			foreach (SimpleSmoothModifier modifier in GetComponents<SimpleSmoothModifier>())
			{
				if (modifier.enabled)
				{
					modifier.Apply(p);
				}
			}
		}
		if (callback != null)
		{
			callback(p);
		}
		return p;
	}
}

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		// Start point, the nodes between, end point; empty on error.
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
	}

	// Cuts the path into pieces of at most maxSegmentLength, then moves each inner point towards the
	// middle of its neighbours by strength, iterations times.
	public class SimpleSmoothModifier : MonoBehaviour
	{
		public float maxSegmentLength = 2;
		public int iterations = 2;
		public float strength = 0.5f;

		public void Apply(Path p)
		{
			List<Vector3> path = p.vectorPath;
			if (path.Count < 2)
			{
				return;
			}
			List<Vector3> points = new List<Vector3>();
			for (int i = 0; i < path.Count - 1; i++)
			{
				int pieces = maxSegmentLength > 0 ? Mathf.Max(1, Mathf.CeilToInt(Vector3.Distance(path[i], path[i + 1]) / maxSegmentLength)) : 1;
				for (int j = 0; j < pieces; j++)
				{
					points.Add(Vector3.Lerp(path[i], path[i + 1], (float)j / pieces));
				}
			}
			points.Add(path[path.Count - 1]);
			for (int it = 0; it < iterations; it++)
			{
				Vector3[] previous = points.ToArray();
				for (int i = 1; i < previous.Length - 1; i++)
				{
					points[i] = Vector3.Lerp(previous[i], (previous[i - 1] + previous[i + 1]) * 0.5f, strength);
				}
			}
			p.vectorPath = points;
		}
	}
}

namespace Pathfinding.RVO
{
	// Imported by the game (VisibilityNotifier) but unused: this only makes the namespace exist.
	internal class RVONamespacePlaceholder
	{
	}
}
