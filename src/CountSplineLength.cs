using UnityEngine;

/// <summary>
/// Measures a spline over its nodes: the path's length and the node nearest a point.
/// </summary>
public class CountSplineLength : MonoBehaviour {
	
	public Spline spline;
	
	public float GetLength () {
		return GetLength(spline);
	}
	
	/// <summary>
	/// Sum of the straight distances from node to node, in node order.
	/// </summary>
	public static float GetLength (Spline path) {
		float length = 0;
		for (int i = 1; i < path.splineNodesArray.Count; i++) 
		{
			length += Vector3.Distance(path.splineNodesArray[i - 1].position, path.splineNodesArray[i].position);
		}
		return length;
	}
	
	/// <summary>
	/// Index of the node nearest to position; -1 when the spline has no nodes. The first of equally
	/// near nodes wins.
	/// </summary>
	public int GetCloseControlPointIndex (Vector3 position) {
		int closeIndex = -1;
		float closeDistance = 0;
		for (int i = 0; i < spline.splineNodesArray.Count; i++) 
		{
			float distance = (spline.splineNodesArray[i].position - position).sqrMagnitude;
			if (closeIndex == -1 || distance < closeDistance) 
			{
				closeIndex = i;
				closeDistance = distance;
			}
		}
		return closeIndex;
	}
}
