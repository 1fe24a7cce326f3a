/*
 * Runs the rival school bus. An NPC car drives the level's station spline. Each frame the bus's
 * position is measured in the current stop's local space, and inside distanceRange on X and Z the
 * NPC driving stops and the stop's mission begins. Disabled stops are skipped. Per-passenger calls
 * advance through boarding or leaving, and when a stop reports none left its mission finishes and
 * the bus moves on to the next stop.
 */
using UnityEngine;
using System.Collections.Generic;

public class SchoolBusVieControl : MonoBehaviour {

	public NpcCarAI schoolNpcCar;
	public LevelPathFreshControl levelPath;

	public Vector3 distanceRange;
	public Vector3 currentDistanceVector;
	public bool hasAction;
	public bool inWaiting = false;

	public bool inNpcControl = true;
	public List<StudentControl> pickUpStudents = new List<StudentControl>();

	private static SchoolBusVieControl instance = null;

	public bool inPickUpMode = true;

	public static SchoolBusVieControl GetInstance()
	{
		return instance;
	}
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		levelPath = LevelPathFreshControl.GetInstance();
		schoolNpcCar.trafficWay = levelPath.stationPath.spline;

		inNpcControl = true;
		schoolNpcCar.enabled = inNpcControl;
		schoolNpcCar.isSchoolBusVie = true;
		GameMain.GetInstance().miniMap.SetNpcSchoolBus(this.gameObject);

		// Parking starts 0.12 s later, in a later frame than this Start.
		Invoke("InitSchoolNpcCar", 0.12f);
	}

	public void InitSchoolNpcCar()
	{
		schoolNpcCar.StartParkingNpc();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A local-space offset makes the range check follow the stop's orientation: with
		// distanceRange (3, 0, 5), a local offset of (2, 0, -4) is inside.
		currentDistanceVector = levelPath.CurrentDestination.transform.InverseTransformPoint(this.gameObject.transform.position);

		if(currentDistanceVector.magnitude < 0.01f) return;

		// hasAction allows one arrival action per stop; NextDestination clears it.
		if (!hasAction && (Mathf.Abs(currentDistanceVector.x) < Mathf.Abs(distanceRange.x) )  && ( Mathf.Abs(currentDistanceVector.z) < Mathf.Abs(distanceRange.z)) )
		{
			inNpcControl = false;
			schoolNpcCar.enabled = inNpcControl;

			if (levelPath.CurrentDestination.isLastStop)
			{
				// A last stop (the school) has no students to take or leave: the rival ends its run there.
				hasAction = true;
			}
			else if (levelPath.CurrentDestination.enabled)
			{
				Debug.Log(currentDistanceVector + " --> " + levelPath.CurrentDestination.gameObject.name + " --> " + levelPath.currentDestinationIndex); 
				levelPath.CurrentDestination.BeginMission(1);
				hasAction = true;
			}
			else
			{
				NextDestination();
			}
		}
	}

	/// <summary>
	/// The stop is disabled before the index moves on, so a stop reached again later counts as
	/// already served and is skipped.
	/// </summary>
	public void NextDestination()
	{
		Debug.Log("NextDestination : " + Time.time);
		levelPath.CurrentDestination.enabled = false;
		levelPath.currentDestinationIndex++;

		inNpcControl = true;
		schoolNpcCar.enabled = inNpcControl;
		hasAction = false;
	}

	/// <summary>
	/// Meant to be called once per passenger; when the stop has nobody left to board, its mission
	/// ends and the bus goes on.
	/// </summary>
	public void NextPassagerGetOn()
	{
		if (levelPath.CurrentDestination != null)
			if (!levelPath.CurrentDestination.NextPassagerGetOn())
			{
				levelPath.CurrentDestination.FinishMission();
				Debug.Log("NextDestination : " + Time.time + "  --> NextPassagerGetOn");
				NextDestination();
			}
	}

	public void NextPassagerGetOff()
	{
		if (levelPath.CurrentDestination != null)
			if (!levelPath.CurrentDestination.NextPassagerGetOff())
			{
				levelPath.CurrentDestination.FinishMission();
				Debug.Log("NextDestination : " + Time.time+ "  --> NextPassagerGetOff");
				NextDestination();
			}
	}
}
