using UnityEngine;

/// <summary>
/// Orthogonal camera setter.
/// 
/// So the camera will adjust itself to screen size, targetWidth/targetHeight is recommended to be a multiple of screen's original size.
/// 
/// Presumes that the screen is the same size as the initial set-up.
/// </summary>

[ExecuteInEditMode]
public class OrthoCameraSetter : MonoBehaviour {
	private Camera camera;
	private Transform transform;
	
	public int targetWidth = 1024;
	public int targetHeight = 768;
	
	private static Vector2 screenSize_;
	/// <summary>
	/// Stays zero until some setter's Start has run.
	/// </summary>
	public static Vector2 screenSize {
		get { return screenSize_; }
	}
	
	// Use this for initialization
	void Start () {
		screenSize_ = new Vector2(targetWidth, targetHeight);
		
		Vector2 size = screenSize;
		
		camera = GetComponent<Camera>();
		camera.orthographic = true;
		camera.far = 10000.0f;
		
		// Half the design height in world units, so one unit is one design pixel: 768 gives 384.
		camera.orthographicSize = size.y/2;
		
		transform = GetComponent<Transform>();
		// Centring on (512, 384) puts world origin at the bottom-left corner.
		transform.position = new Vector3(size.x/2, size.y/2, -1500.0f);
	}
}
