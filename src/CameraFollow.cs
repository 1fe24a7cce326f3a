using UnityEngine;

/// <summary>
/// Third-person camera: keeps distance behind and height above the target, turned with the
/// target's heading, and looks at it.
/// </summary>
public class CameraFollow : MonoBehaviour {
	
	public GameObject target;
	public float distance = 12.0f;
	public float height = 6.0f;
	public float followSpeed = 5.0f;
	
	public void InitPosition () {
		if (target == null) 
		{
			return;
		}
		transform.position = TargetPosition();
		LookAtTarget();
	}
	
	void LateUpdate () {
		if (target == null) 
		{
			return;
		}
		// Lerp's factor is clamped at 1, so a long frame lands on the offset point.
		transform.position = Vector3.Lerp(transform.position, TargetPosition(), followSpeed * Time.deltaTime);
		LookAtTarget();
	}
	
	/// <summary>
	/// Only the target's yaw turns the offset, so the camera stays level when the target pitches or
	/// rolls.
	/// </summary>
	Vector3 TargetPosition () {
		Quaternion heading = Quaternion.Euler(0, target.transform.eulerAngles.y, 0);
		return target.transform.position + heading * new Vector3(0, height, -distance);
	}
	
	void LookAtTarget () {
		Vector3 direction = target.transform.position - transform.position;
		if (direction.sqrMagnitude > 0.0001f) 
		{
			transform.rotation = Quaternion.LookRotation(direction);
		}
	}
}
