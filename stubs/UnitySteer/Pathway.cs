// Stand-in for UnitySteer (UnitySteer.Pathway, mapReturnStruct: OpenSteer-style polyline path), written from this game's calls.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySteer
{
	// outside: distance from the path's centre line minus its radius (negative = within the path); tangent: segment direction.
	public struct mapReturnStruct
	{
		public float outside;
		public Vector3 tangent;
	}

	// Polyline pathway with a radius; distances are measured along the line from its first point.
	public class Pathway
	{
		private Vector3[] _points;
		private float[] _lengths;
		public float Radius;

		public Pathway(IList<Vector3> points, float radius)
		{
			Radius = radius;
			_points = new Vector3[points.Count];
			points.CopyTo(_points, 0);
			_lengths = new float[_points.Length];
			for (int i = 1; i < _points.Length; i++)
			{
				_lengths[i] = _lengths[i - 1] + Vector3.Distance(_points[i - 1], _points[i]);
			}
		}

		public float TotalPathLength { get { return _lengths.Length == 0 ? 0 : _lengths[_lengths.Length - 1]; } }

		// Closest point on the polyline: segment index, parameter along it, the point and the distance to it.
		private void Closest(Vector3 point, out int segment, out float along, out Vector3 onPath, out float distance)
		{
			segment = 0;
			along = 0;
			onPath = _points.Length > 0 ? _points[0] : Vector3.zero;
			distance = Vector3.Distance(point, onPath);
			for (int i = 1; i < _points.Length; i++)
			{
				Vector3 a = _points[i - 1];
				Vector3 ab = _points[i] - a;
				float len = ab.magnitude;
				float t = len > 0 ? Mathf.Clamp(Vector3.Dot(point - a, ab / len), 0, len) : 0;
				Vector3 p = len > 0 ? a + ab / len * t : a;
				float d = Vector3.Distance(point, p);
				if (i == 1 || d < distance)
				{
					segment = i - 1;
					along = t;
					onPath = p;
					distance = d;
				}
			}
		}

		public Vector3 mapPointToPath(Vector3 point, ref mapReturnStruct result)
		{
			int segment;
			float along, distance;
			Vector3 onPath;
			Closest(point, out segment, out along, out onPath, out distance);
			result.outside = distance - Radius;
			result.tangent = _points.Length > 1 ? (_points[segment + 1] - _points[segment]).normalized : Vector3.zero;
			return onPath;
		}

		public float mapPointToPathDistance(Vector3 point)
		{
			int segment;
			float along, distance;
			Vector3 onPath;
			Closest(point, out segment, out along, out onPath, out distance);
			return _lengths.Length == 0 ? 0 : _lengths[segment] + along;
		}

		public Vector3 mapPathDistanceToPoint(float pathDistance)
		{
			if (_points.Length == 0)
			{
				return Vector3.zero;
			}
			pathDistance = Mathf.Clamp(pathDistance, 0, TotalPathLength);
			for (int i = 1; i < _points.Length; i++)
			{
				if (pathDistance <= _lengths[i])
				{
					float len = _lengths[i] - _lengths[i - 1];
					return len > 0 ? Vector3.Lerp(_points[i - 1], _points[i], (pathDistance - _lengths[i - 1]) / len) : _points[i];
				}
			}
			return _points[_points.Length - 1];
		}
	}
}
