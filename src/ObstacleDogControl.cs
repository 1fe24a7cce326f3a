using UnityEngine;

/// <summary>
/// Walks the dog along its spline. DogControl decides when it walks (inWalking) and counts what
/// blocks it (stopMoving); it moves only while walking and unblocked.
/// </summary>
public class ObstacleDogControl : MonoBehaviour {
	
	/// <summary>
	/// Fraction of the path per second.
	/// </summary>
	public float walkSpeed = 0.02f;
	public Spline pathSpline;
	
	public float offSet;
	public float passedTime;
	private float clampedParam;
	
	public int stopMoving = 0;
	public bool inWalking = false;
	
	// Use this for initialization
	void Start () {
		passedTime = 0f;
		MoveOnPath();
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameData.isStop && !GameData.isGameOver && inWalking && stopMoving == 0) 
		{
			passedTime += walkSpeed * Time.deltaTime;
			MoveOnPath();
		}
	}
	
	/// <summary>
	/// offSet moves the dog's start point on the spline; the walk loops, so 1.2 maps to 0.2.
	/// </summary>
	void MoveOnPath () {
		clampedParam = Mathf.Repeat(passedTime + offSet, 1f);
		transform.position = pathSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = pathSpline.GetOrientationOnSpline(clampedParam);
	}
}
