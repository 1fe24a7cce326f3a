using UnityEngine;

public class CityTest : MonoBehaviour {
	
	public VehicleControl vehicleControl;
	public bool angleDown;
	public float anglePercent;
	// Set each frame: on a desktop platform the keys drive, and the GUI buttons below release nothing.
	bool isDesktop;
	
	// Use this for initialization
	void Start () {
		Input.multiTouchEnabled =  true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Desktop players and editors steer with the Horizontal axis and arrow keys. Every other
		// platform steers by tilting the device, using accelerometer x.
		isDesktop = Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.OSXEditor;
		if (isDesktop) {
			// While angleDown is set, anglePercent keeps its last value instead of following the
			// axis.
			if (!angleDown) {
				anglePercent = Input.GetAxis("Horizontal");
			}
				
			if (Input.GetKeyDown(KeyCode.UpArrow)) {
				vehicleControl.OnAcceleratorDown(1);
			}
			if (Input.GetKeyUp(KeyCode.UpArrow)) {
				vehicleControl.OnAcceleratorUp(); 
			}
			if (Input.GetKeyDown(KeyCode.DownArrow)) {
				vehicleControl.OnAcceleratorDown(-1);
			}
			if (Input.GetKeyUp(KeyCode.DownArrow)) {
				vehicleControl.OnAcceleratorUp();
			}
			
			// On desktop, KeyCode.Menu serves as the brake key.
			if (Input.GetKeyDown(KeyCode.Menu)) {
				vehicleControl.OnBrakeDown();
			}
			if (Input.GetKeyUp(KeyCode.Menu)) {
				vehicleControl.OnBrakeUp();
			}
			
		} else {
			anglePercent = Input.acceleration.x;
		}
		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.Quit ();
		}
		
		vehicleControl.SteeringAngle(anglePercent);
		
		// A car that has fallen below y = -10 is put back.
		if(vehicleControl.transform.position.y < -10 ) {
			vehicleControl.ResetVehicle();
		}
	}
	
	void OnGUI() {
		
		
		// Stops the Backward button's else branch below from cancelling a held Forward.
		bool forwardPressed = false;
		// Used as a read-out label for velocity and centre of mass. Its click result is ignored.
		GUI.Button (new Rect (0, Screen.height - 50 , Screen.width / 2, 50), "Speed : " +
			vehicleControl.rigidbody.velocity.ToString () + "-> Center :" + vehicleControl.rigidbody.centerOfMass.ToString ());
		/*
		Handle input using touch screen controls.
		*/
		
		
		//Handle forward/ reverse
		if (GUI.RepeatButton(new Rect(Screen.width * 0.875f, Screen.height * 0.5f, Screen.width * 0.125f, Screen.height * 0.25f), "Forward")) { 
			vehicleControl.OnAcceleratorDown(1);
			forwardPressed = true;
		} else if (!isDesktop) {
			vehicleControl.OnAcceleratorDown(0);
		}		
		if (GUI.RepeatButton(new Rect(Screen.width * 0.875f, Screen.height * 0.75f, Screen.width * 0.125f, Screen.height * 0.25f), "Backward")) {
			vehicleControl.OnAcceleratorDown(-1);
		} else if (!forwardPressed && !isDesktop) {
			vehicleControl.OnAcceleratorDown(0);
		}
		
		//Handle brake
		if (GUI.RepeatButton(new Rect(Screen.width * 0.75f, Screen.height * 0.75f, Screen.width * 0.125f, Screen.height * 0.25f), "Brake")) {
			// Off the desktop, the brake is released on every GUI pass where the button is not held.
			vehicleControl.OnBrakeDown();	
		} else if (!isDesktop) {
			vehicleControl.OnBrakeUp();	
		}
		
		
		if (GUI.Button (new Rect (0,Screen.height * 0.5f, Screen.width * 0.125f,Screen.height / 4), "Reset Vehicle")) {
			vehicleControl.ResetVehicle ();
		}
	}
}
