/*
 * A bus stop where students board or leave. Update waits until both StopCube triggers have held
 * the car for more than 1 s, then compares the car's heading with the stop's forward direction.
 * When the car is nearly aligned, the stop either enables the door toggle and registers itself as
 * the car's parking area, or finishes the mission. Boarding and alighting run one student at a
 * time: BeginMission starts the first student, and NextPassagerGetOn or NextPassagerGetOff advance
 * currentStudentIndex and start the next student until the list runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class StopStage : MonoBehaviour
{
	public NpcCarAI currentNpcCar;
    public StopCube cube1;
    public StopCube cube2;
    public StopCube cubePercent;
    public bool isShowCube = false;
	public bool isGetOnArea = true;
    public bool winOver = false;
	public int parkingAreaPosition = 1;
	public int parkingAreaState = 0;
	public bool emptyParkingArea = false;

	private string[] stationStateSpriteNames = {"p_Station", "p_Station_Destination", "p_Station_Miss", "p_Station_Received"};

	public List<StudentControl> studentsArray = new List<StudentControl>();
	public int positionIndex = -1;
	public int currentStudentIndex = 0;
	public int getOffStudentCount = 0;
	public bool isNextDestnation = false;

	[HideInInspector]
	public float leftSecondTime = 0f;

	public bool isLastStop = false;
	public float mangle = 0;

	/// <summary>
	/// The reversed-parking count is static and shared by every stop, and hasCountErrorDirection
	/// stops any single stop from adding to it more than once.
	/// </summary>
	public static int parkingDirectionErrorCount = 0;
	public bool hasCountErrorDirection = false;
	public int finishIndex = 0;
	public bool hasBeginAction = false;
	public int currentCarIndex = 0;
	public bool isSchoolOff = false;

	private string notice;
    public ADBoard adBoard;
    public GameObject arraw01;
    public GameObject arraw02;

    void Start()
    {
        if (!isShowCube)
        {
            cube2.renderer.enabled = false;
            cube1.renderer.enabled = false;
            cubePercent.renderer.enabled = false;
        }
        // A pickup stop starts with students waiting, and a drop-off stop starts empty.
        emptyParkingArea = !isGetOnArea;
		transform.position = new Vector3 (transform.position.x, 0.05f, transform.position.z);
	}

    void Update()
    {
        if (!winOver && !GameData.isGameOver && cube1.time > 1f && cube2.time > 1f)
        {
            // Vector3.Angle returns 0 to 180 degrees. Above 160 the car counts as reversed, below
            // 10 as aligned, and between the two only the music fade happens, since the fade does
            // not depend on the angle.
            mangle = Vector3.Angle(transform.forward, cube2.hitObject.transform.forward);

            if (mangle > 160f && !hasCountErrorDirection)
			{
				parkingDirectionErrorCount += 1;
				hasCountErrorDirection = true;
			}

			if (GameMain.GetInstance ().bgmSound.isPlaying) {
				GameMain.GetInstance ().isFadeOut = true;
			}

			if (mangle < 10f)
			{
				if (isGetOnArea)
				{
					if (!emptyParkingArea && studentsArray.Count > 0)
					{
						GameMain.GetInstance().SetDoorToggleEnable(true);
						Car.GetInstance().currentParkingArea = this;
						winOver = true;
					}
				}
				else
				{
					if (isLastStop)
					{
						if(!hasBeginAction)
						{
							FinishMission();
							hasBeginAction = true;
						}
					}
					else
					{
						// At an intermediate drop-off, the mission finishes once the bus's
						// pickUpStudents count equals the car's studentControls count. Otherwise,
						// if this stop is empty and some of its students are in state 1, the door
						// toggle is enabled.
						if(SchoolBusVieControl.GetInstance() != null && SchoolBusVieControl.GetInstance().pickUpStudents.Count == Car.GetInstance().studentControls.Count)
						{
							if(!hasBeginAction)
							{
								FinishMission();
                                if (isSchoolOff)
                                {
									GameMain.GetInstance().ShowSchoolArraw();
                                }
                                hasBeginAction = true;
							}
						}
                        else if (emptyParkingArea && CountGetOffStudent() > 0)
						{
                            Car.GetInstance().currentParkingArea = this;
							GameMain.GetInstance().SetDoorToggleEnable(true);
							winOver = true;
						}
					}
				}
            }
        }
    }

    public void BeginGetOnCar(int carIndex = 0)
    {
		currentCarIndex = carIndex;
        currentStudentIndex = 0;
		Debug.Log ("Begin Stop Stage BeginGetOnCar ");
        studentsArray[currentStudentIndex].BeginGetOnCar(carIndex);
    }

    public bool NextPassagerGetOn()
    {
		// Carrier index 0 reparents the student's parent object under Car. Any other index
		// reparents it under the school bus and also adds the student to the bus's pickUpStudents
		// list.
		Transform parentTransform = Car.GetInstance ().gameObject.transform;
		if (currentCarIndex != 0)
		{
			parentTransform = SchoolBusVieControl.GetInstance().gameObject.transform;
			// Add to school bus student count
			SchoolBusVieControl.GetInstance().pickUpStudents.Add(studentsArray[currentStudentIndex]);
		}
		Transform eachChildTransform = studentsArray [currentStudentIndex].transform.parent.gameObject.transform;
		eachChildTransform.parent = parentTransform;
		eachChildTransform.localPosition= Vector3.zero;
		eachChildTransform.localRotation = Quaternion.Euler (-Vector3.up * 90f);  
		studentsArray[currentStudentIndex].gameObject.SetActive (false);
        currentStudentIndex++;
        if (currentStudentIndex < studentsArray.Count)
        {
			studentsArray [currentStudentIndex].BeginGetOnCar (currentCarIndex);
  
            return true;
        }
        else
        {
			// Once every student is aboard, the door toggle is re-enabled for carrier 0 only. A
			// pickup stop then marks itself empty, so Update stops enabling the doors there.
			FreshStationState (3);
			if(currentCarIndex == 0)
			{
				GameMain.GetInstance ().SetDoorToggleEnable (true);
			}
			if (isGetOnArea) {
				emptyParkingArea = true;
			}
            return false;
        }
    }

    public void BeginGetOffCar(int carIndex = 0)
    {
		currentCarIndex = carIndex;
		Debug.Log ("Begin Stop Stage BeginGetOffCar ");
        currentStudentIndex = 0;
		// Detaching the parent from its carrier keeps the student from moving with the vehicle
		// during its walk.
		studentsArray[currentStudentIndex].transform.parent.gameObject.transform.parent = null;
		studentsArray[currentStudentIndex].BeginGetOffCar(carIndex);
    }

    public bool NextPassagerGetOff()
    {
		Debug.Log (this.gameObject.name + " Begin Next Passaer Get Off");
		// The index is advanced before use because BeginGetOffCar already started student 0. A
		// drop-off stop counts as occupied once that first student has left.
		if (!isGetOnArea) {
			emptyParkingArea = false;
		}
        currentStudentIndex++;
        if (currentStudentIndex < studentsArray.Count)
        {
			// Students were deactivated when they boarded, so each one is reactivated before it
			// walks off.
			studentsArray[currentStudentIndex].gameObject.SetActive(true);
			studentsArray[currentStudentIndex].transform.parent.gameObject.transform.parent = null;
			studentsArray[currentStudentIndex].BeginGetOffCar(currentCarIndex);
            return true;
        }
        else
        {
			FreshStationState (3);
			if(currentCarIndex == 0)
			{
				GameMain.GetInstance ().SetDoorToggleEnable (true);
                if (isSchoolOff)
                {
					GameMain.GetInstance().ShowSchoolArraw();
                }
			}
            return false;
        }
    }

	public int CalculatePositionIndex()
	{
		if (positionIndex == -1) 
		{
		}
		return positionIndex;
	}

	public void FreshStationState(int stateId)
	{
	}

	public int CountGetOffStudent()
	{
		// State 1 marks a student who has boarded but not yet left; for example, states {1, 2, 0}
		// give a count of 1.
		int returnNum = 0;
		for (int i = 0; i < studentsArray.Count; ++i)
		{
			if(studentsArray[i].studentState == 1)
			{
				returnNum += 1;
			}
		}
		return returnNum;
	}

	public void BeginMission(int carIndex = 0)
	{
		currentCarIndex = carIndex;

        Debug.Log(this.gameObject.name + " --> BeginMission " + carIndex);
		if (isGetOnArea)
		{
			BeginGetOnCar (carIndex);
		}
		else
		{
			BeginGetOffCar(carIndex);
		}
	}

    public void FinishMission()
    {
        // The close-door alarm plays only at school-off stops and never on level 1.
        if (isSchoolOff && GameData.currentLevel != 1)
        {
        	GameMain.GetInstance().PlayCloseDoorAlarm();
        }
		// The last stop, and any level where the car has pickup areas, is removed from the mini
		// map as a finish target; otherwise it is removed as a task.
		if (isLastStop || Car.GetInstance ().getOnAreas.Length != 0) {
			GameMain.GetInstance ().miniMap.removeFinishTarget (this);
		} else {
			GameMain.GetInstance ().miniMap.RemoveTask (this);
		}
        if (currentCarIndex == 1 && adBoard)
        {
            adBoard.ShowAd_tip();
        }
        hasBeginAction = true;
    }

	public void AddStudent(StudentControl targetStudent)
	{
		studentsArray.Add (targetStudent);
		if (isGetOnArea) {
			// Pickup students are parented under the stop, placed at its origin and turned 90
			// degrees about y, while drop-off students are only added to the list.
			targetStudent.transform.parent.parent = this.transform;
			targetStudent.transform.parent.localPosition = Vector3.zero;
			targetStudent.transform.localRotation = Quaternion.Euler (Vector3.up * 90f);  
		}
	}
}
