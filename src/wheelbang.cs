/*
 * Moves and spins a visible wheel so it follows its WheelCollider.
 */
using UnityEngine;

public class wheelbang : MonoBehaviour {
    float rotationValue = 0;
	public WheelCollider CorrespondingCollider;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update() 
	{
		RaycastHit hit;
		Vector3 ColliderCenterPoint =CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		// A non-trigger hit within suspension plus radius puts the wheel center one radius above
		// the contact point. Otherwise the wheel hangs at full suspension.
		if(Physics.Raycast(ColliderCenterPoint ,-CorrespondingCollider.transform.up, out hit,CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius) && !hit.collider.isTrigger )
		{
			transform.position=hit.point+(CorrespondingCollider.transform.up*CorrespondingCollider.radius);
		}
		else
		{
			transform.position=ColliderCenterPoint-(CorrespondingCollider.transform.up*CorrespondingCollider.suspensionDistance);
		}
		
		transform.rotation =CorrespondingCollider.transform.rotation*Quaternion.Euler( rotationValue,CorrespondingCollider.steerAngle, 90);
		// rpm times 6 gives degrees per second: 360 degrees per turn divided by 60 seconds.
		rotationValue += CorrespondingCollider.rpm *6* Time.deltaTime;
	}
}
