using UnityEngine;

/// <summary>
/// A computer-driven car. It stands until StartParkingNpc, then drives along trafficWay at speed,
/// facing along the path, and stops at its end. It only moves while enabled and the game runs.
/// </summary>
public class NpcCarAI : MonoBehaviour {
	
	public Spline trafficWay;
	public bool isSchoolBusVie = false;
	
	/// <summary>
	/// Units per second along the path.
	/// </summary>
	public float speed = 8.0f;
	public float passedDistance = 0;
	public bool inDriving = false;
	
	private float wayLength;
	
	/// <summary>
	/// The path's length is measured here, so trafficWay has to be set before this is called.
	/// </summary>
	public void StartParkingNpc () {
		wayLength = CountSplineLength.GetLength(trafficWay);
		inDriving = wayLength > 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!inDriving || GameData.isStop) 
		{
			return;
		}
		passedDistance = Mathf.Min(passedDistance + speed * Time.deltaTime, wayLength);
		float param = passedDistance / wayLength;
		transform.position = trafficWay.GetPositionOnSpline(param);
		transform.rotation = trafficWay.GetOrientationOnSpline(param);
		if (passedDistance >= wayLength) 
		{
			inDriving = false;
		}
	}
}
