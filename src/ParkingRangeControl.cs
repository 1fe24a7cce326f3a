/*
 * Holds a link to its owning StopStage and some flags; both trigger callbacks have empty bodies,
 * so entering or leaving the trigger changes nothing.
 */
using UnityEngine;

public class ParkingRangeControl : MonoBehaviour {
	public StopStage parentStopStage;
	public bool isGodView = false;
	public bool hasDealEntrance = false;
	public GameObject hitObject;

	void OnTriggerEnter(Collider other)
	{          
	}
	
	
	void OnTriggerExit(Collider other)
	{                          			
	}
}
