/*
 * Pulses an object's uniform scale between about 0.9 and 1.1 while spinning it about z, with both
 * advancing a fixed amount per frame rather than per second.
 */
using UnityEngine;

public class FlashControlScale : MonoBehaviour {

	private int i = 5;
	
	public Vector3 localScale;
	public float currentScale;
	public int flashSpeed = 10;
	public float scaleSpeed = 0.01f;
	
	public float deltaTime = 0.5f;
	
	public float rotateSpeed;
	public float currentRotateAxis;
	
	public int upOrDown;

	// Use this for initialization
	void Start () {
		
		// Start makes the scale uniform using its x component.
		currentScale = gameObject.transform.localScale.x;
		gameObject.transform.localScale = Vector3.one * currentScale;
		
		Debug.Log("FlashControlScale :  "+ gameObject.name + " Root : " + gameObject.transform.root.gameObject.name);
		
		upOrDown = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The direction flips only after a bound has been passed, so the scale overshoots by up to
		// one step before turning.
		if (currentScale > 1.1f && upOrDown == 1) 
		{
			upOrDown = -1;
		}
		
		if (currentScale < 0.9f && upOrDown == -1) 
		{
			upOrDown = 1;
		}
		
		currentScale += scaleSpeed * upOrDown;
		gameObject.transform.localScale = Vector3.one * currentScale;
		
		currentRotateAxis -= rotateSpeed;
		gameObject.transform.localRotation = Quaternion.Euler(0, 0 ,currentRotateAxis);
		
	}
}
