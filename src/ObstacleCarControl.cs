using UnityEngine;

/// <summary>
/// A car going round its path. Its child "Trigger" is what a traffic light's trigger sees; on red
/// the light sets waitForRedLightTime and the car stands until that has run out.
/// </summary>
public class ObstacleCarControl : MonoBehaviour {
	
	public Spline path;
	
	/// <summary>
	/// Units per second along the path.
	/// </summary>
	public float speed = 8.0f;
	public float passedDistance = 0;
	
	/// <summary>
	/// The state of the last light trigger the car went through; TrafficLightTriggerControl sets it.
	/// </summary>
	public int trafficLightState;
	public float waitForRedLightTime = 0;
	
	private float pathLength;
	
	// Use this for initialization
	void Start () {
		pathLength = CountSplineLength.GetLength(path);
		if (pathLength > 0) 
		{
			MoveOnPath();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameData.isStop || pathLength <= 0) 
		{
			return;
		}
		if (waitForRedLightTime > 0) 
		{
			waitForRedLightTime -= Time.deltaTime;
			return;
		}
		passedDistance += speed * Time.deltaTime;
		MoveOnPath();
	}
	
	/// <summary>
	/// The path loops: past its end the car starts again from its first node.
	/// </summary>
	void MoveOnPath () {
		passedDistance = Mathf.Repeat(passedDistance, pathLength);
		float param = passedDistance / pathLength;
		transform.position = path.GetPositionOnSpline(param);
		transform.rotation = path.GetOrientationOnSpline(param);
	}
}
