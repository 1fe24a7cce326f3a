// Stand-in for SuperSplines: Spline, a path through its node transforms, here straight from node to node.
using System.Collections.Generic;
using UnityEngine;

public class Spline : MonoBehaviour
{
	// The nodes in path order.
	public List<Transform> splineNodesArray = new List<Transform>();

	// param 0 is the first node, 1 the last, in between by length along the path.
	public Vector3 GetPositionOnSpline (float param)
	{
		Vector3 a, b;
		float t;
		if (FindSegment(param, out a, out b, out t)) return Vector3.Lerp(a, b, t);
		return a;
	}

	// Faces along the path at param; identity where the path has no length.
	public Quaternion GetOrientationOnSpline (float param)
	{
		Vector3 a, b;
		float t;
		if (FindSegment(param, out a, out b, out t)) return Quaternion.LookRotation(b - a);
		return Quaternion.identity;
	}

	// The param of the point on the path nearest to point; exact here, so iterations is not needed.
	public float GetClosestPointParam (Vector3 point, int iterations)
	{
		List<Vector3> points = Points();
		float total = 0, nearest = float.MaxValue, nearestDistance = 0;
		for (int i = 0; i + 1 < points.Count; i++)
		{
			Vector3 segment = points[i + 1] - points[i];
			float along = Mathf.Clamp(Vector3.Dot(point - points[i], segment.normalized), 0, segment.magnitude);
			float away = (points[i] + segment.normalized * along - point).sqrMagnitude;
			if (away < nearest)
			{
				nearest = away;
				nearestDistance = total + along;
			}
			total += segment.magnitude;
		}
		return total > 0 ? nearestDistance / total : 0;
	}

	// The distance along the path from the first node to param.
	public float ConvertNormalizedParameterToDistance (float param)
	{
		List<Vector3> points = Points();
		float total = 0;
		for (int i = 0; i + 1 < points.Count; i++) total += Vector3.Distance(points[i], points[i + 1]);
		return Mathf.Clamp01(param) * total;
	}

	List<Vector3> Points ()
	{
		List<Vector3> points = new List<Vector3>();
		foreach (Transform node in splineNodesArray)
			if (node != null) points.Add(node.position);
		return points;
	}

	// The segment (of some length) that param falls on and how far along it; false when there is
	// none, with a the only point there is (the first node, or the spline's own position).
	bool FindSegment (float param, out Vector3 a, out Vector3 b, out float t)
	{
		List<Vector3> points = Points();
		a = points.Count > 0 ? points[0] : transform.position;
		b = a;
		t = 0;

		float total = 0;
		int last = -1;
		for (int i = 0; i + 1 < points.Count; i++)
		{
			float length = Vector3.Distance(points[i], points[i + 1]);
			total += length;
			if (length > 0) last = i;
		}
		if (last < 0) return false;

		float distance = Mathf.Clamp01(param) * total;
		for (int i = 0; i <= last; i++)
		{
			float length = Vector3.Distance(points[i], points[i + 1]);
			if (length <= 0) continue;
			if (distance <= length || i == last)
			{
				a = points[i];
				b = points[i + 1];
				t = Mathf.Clamp01(distance / length);
				return true;
			}
			distance -= length;
		}
		return false;
	}
}
