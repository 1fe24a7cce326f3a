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
	public WrapMode wrapMode = WrapMode.Loop;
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
	/// offSet moves the dog's start point on the spline; with Loop wrapping, 1.2 maps to 0.2.
	/// </summary>
	void MoveOnPath () {
		clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
		transform.position = pathSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = pathSpline.GetOrientationOnSpline(clampedParam);
	}
	
	private float WrapValue (float v, float start, float end, WrapMode wMode) {
		switch (wMode)
		{
			case WrapMode.Once:
			case WrapMode.ClampForever: return Mathf.Clamp(v, start, end);
			case WrapMode.Default:
			case WrapMode.Loop: return Mathf.Repeat(v, end - start) + start;
			case WrapMode.PingPong: return Mathf.PingPong(v, end - start) + start;
			default: return v;
		}
	}
}
