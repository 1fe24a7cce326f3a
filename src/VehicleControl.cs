using UnityEngine;

/// <summary>
/// Drives a four-wheeled vehicle through its wheel colliders: the rear wheels are driven, the front
/// wheels steer, all four brake.
/// </summary>
public class VehicleControl : MonoBehaviour {
	
	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public WheelCollider rearLeftWheel;
	public WheelCollider rearRightWheel;
	
	public float maxMotorTorque = 50.0f;
	public float maxBrakeTorque = 100.0f;
	public float maxSteer = 30.0f;
	
	private Vector3 startPosition;
	private Quaternion startRotation;
	
	// Use this for initialization
	void Start () {
		startPosition = transform.position;
		startRotation = transform.rotation;
	}
	
	/// <summary>
	/// direction 1 drives forward, -1 backward, 0 takes the motor off.
	/// </summary>
	public void OnAcceleratorDown (int direction) {
		rearLeftWheel.motorTorque = direction * maxMotorTorque;
		rearRightWheel.motorTorque = direction * maxMotorTorque;
	}
	
	public void OnAcceleratorUp () {
		rearLeftWheel.motorTorque = 0;
		rearRightWheel.motorTorque = 0;
	}
	
	public void OnBrakeDown () {
		SetBrakeTorque(maxBrakeTorque);
	}
	
	public void OnBrakeUp () {
		SetBrakeTorque(0);
	}
	
	/// <summary>
	/// percent runs from -1 (full left) to 1 (full right).
	/// </summary>
	public void SteeringAngle (float percent) {
		frontLeftWheel.steerAngle = percent * maxSteer;
		frontRightWheel.steerAngle = percent * maxSteer;
	}
	
	/// <summary>
	/// Back to where Start found it, upright with the heading it had then, and at rest.
	/// </summary>
	public void ResetVehicle () {
		transform.position = startPosition;
		transform.rotation = Quaternion.Euler(0, startRotation.eulerAngles.y, 0);
		if (rigidbody != null) 
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
	
	void SetBrakeTorque (float torque) {
		frontLeftWheel.brakeTorque = torque;
		frontRightWheel.brakeTorque = torque;
		rearLeftWheel.brakeTorque = torque;
		rearRightWheel.brakeTorque = torque;
	}
}
