/*
 * Turns touch input into a steering-wheel angle. A touch that begins on this object's collider is
 * captured by fingerId. While it is held, the signed angle between the previous and current touch
 * vectors around the wheel's screen center is added to angle, clamped to ±maxSteer, and applied as
 * a Z rotation. After release the angle returns to zero at backSpeed degrees per second, and the
 * sprite is fully opaque only while held.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour {
	public float angle = 0;
	private float nowAngle;
	public float backSpeed = 50;
	private Vector2 panCenter;
	private Vector2 cPoint;
	private Vector2 sPoint;
	public Camera UIcamera;
	private bool isTouch;
	private int fId;
	private Touch nowTouch;
	private int touchIndex = -1;
	public int maxSteer = 90;
	private tk2dSprite sprite;
	void Start ()
	{
		// The screen center is computed only once, here, and every touch vector is measured from
		// it.
		Vector3 panCenter3 = UIcamera.WorldToScreenPoint(transform.position);
		panCenter.Set(panCenter3.x, panCenter3.y);
		Debug.Log(panCenter);
		sprite = GetComponent<tk2dSprite>();
		sprite.color = new Color(1,1,1,0.6f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit hit;
		bool isCollider = false;
		if (!isTouch)
		{
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Touch tempTouch = Input.GetTouch(i);
				Ray ray = UIcamera.ScreenPointToRay(tempTouch.position);
				// Only a touch in its Began phase can grab the wheel, so a finger sliding onto it
				// from elsewhere is ignored.
				isCollider = collider.Raycast(ray, out hit, 100000000);	
				if (isCollider && tempTouch.phase == TouchPhase.Began)
				{
					isTouch = true;
					sprite.color = new Color(1,1,1,1);
					fId = tempTouch.fingerId;
					nowTouch = tempTouch;
					touchIndex = i;
					cPoint.Set(nowTouch.position.x, nowTouch.position.y);
					cPoint = cPoint - panCenter;
					sPoint = cPoint;
					break;
				}
			}
		}
		else 
		{
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Touch tempTouch = Input.GetTouch(i);
				// Only the end or cancel of the captured finger releases the wheel; other fingers
				// are ignored.
				if ((tempTouch.phase == TouchPhase.Ended || tempTouch.phase == TouchPhase.Canceled) && tempTouch.fingerId == fId)
				{
					isTouch = false;
					sprite.color = new Color(1,1,1,0.6f);
					break;
				}
			}
		}

		if (isTouch)
		{
			// The captured finger is found by fingerId, because its index in the touch list can
			// change between frames.
			foreach (Touch theTouch in Input.touches)
			{
				if (theTouch.fingerId == fId)
				{
					cPoint = theTouch.position;
				}
			}
			cPoint = cPoint - panCenter;
			int sign = 0;
			// Vector2.Angle is unsigned (0..180), so the direction comes from the sign of the cross
			// product of sPoint and cPoint: positive for an anticlockwise turn.
			float cross = sPoint.x * cPoint.y - sPoint.y * cPoint.x;
			if (cross > 0)
			{
				sign = 1;
			} else {
				sign = -1;
			}
			// Example: sPoint (100, 0) and cPoint (0, 100). The cross product is 10000 > 0, so the
			// wheel gains +90.
			nowAngle = sign * Vector2.Angle(cPoint, sPoint);


			angle +=  nowAngle; 
			nowAngle = 0;
			// Storing the current vector makes the next frame add only new rotation; with angle 85
			// and a 10-degree turn, the clamp below gives 90.
			sPoint = cPoint;
			if (angle > maxSteer)
			{
				angle = maxSteer;
			}
			if (angle < -maxSteer)
			{
				angle = -maxSteer;
			}
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		} 
		else 
		{
			// MoveTowards never overshoots zero: with backSpeed 50 and deltaTime 0.02 the wheel
			// returns 1 degree per frame.
			angle = Mathf.MoveTowards(angle, 0, backSpeed * Time.deltaTime);
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		}
	}
}
