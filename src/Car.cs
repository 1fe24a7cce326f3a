/*
 * Drives the player's vehicle and sets up the student pick-up and drop-off job when the scene
 * starts. Awake publishes the single instance and names the object "Car", which is the name other
 * scripts compare collisions against. Start collects and sorts the students, gathers the get-on
 * and get-off areas, and registers those areas with LevelPathFreshControl and the minimap. It also
 * places every student at a starting area and gives each one a destination from a random offset.
 * Each frame, Update eases the steering, applies the brakes, scales the exhaust and engine sound,
 * and sets the turn lights, while the door and passenger methods pass UI actions on to
 * currentParkingArea.
 */
using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour {

	/// <summary>
	/// Set in Awake and returned by GetInstance; a second Car would replace it.
	/// </summary>
	private static Car instance;
		
	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	
	public GameObject rightLight;
	public GameObject leftLight;
	
	public float maxSteer = 30.0f;
	public float steeringSpeed = 10.0f;
	public float maxMoto = 10f;
	public float currentSteerAngle = 0;
	public float targetSteeringAngle = 0;
	public float carBreakToque = 5;
	/// <summary>
	/// This is the brake torque Update applies while the front-right wheel has no motor torque;
	/// Update also lights both lamps only when this equals exactly 100.
	/// </summary>
	public float nowCarBreakToque;
	public AudioSource motoSound;
	
	public GameObject godPoint;
	public Camera fistCamera;
	
	public GameObject targetPoint;
	public int trafficLightState; //0 green , 1 yellow , 2 red;
	
	/*--student---------*/
	public GameObject[] students;
	public List<StudentControl> studentControls;
	public int currentStudentIndex; //Current student on the next step , other student who before has on the car
	//获取学生的区域与控制
	public GameObject[] getOnAreas;
	public List<StopStage> getOnAreasControls;
	public GameObject[] getOffAreas;
	public List<StopStage> getOffAreasControls;
	public bool inPickUpStudent;
	public StopStage currentParkingArea;
	public int getOffStudentCount;
	public int getOnStudentCount;
	public float currentPercent;
	
	public Vector3 rigidbodyCenter;
	public AudioSource door;
	
	/// <summary>
	/// Paking mode object can on touch 
	/// </summary>
	public bool inParkingMode = false;
	
	public Camera [] glassCameras;

	public int exhaustType = 1 ; //1 is gasoline  0 is desel
	public TrafficDetection trafficDetection;
	public ParticleEmitter [] exhausts;
	public float maxParticleCount = 100.0f;
	public float particleCount;
	public float gastLimitTime = 2.0f;
	public float gasTime;
	
	public AudioSource carStart;
	
	
	public static Car GetInstance () 
	{
		return instance;
	}
	
	void Awake () 
	{
		instance = this;
		gameObject.name = "Car";
		fistCamera.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
	
		
		nowCarBreakToque = carBreakToque;
		
		students = GameObject.FindGameObjectsWithTag("Student");
		studentControls = new List<StudentControl>();
		//Init Student
		for (int i = 0; i < students.Length; i++) 
		{
			//Sort Student by Name
			int num = int.Parse(students[i].name.Substring(7)) - 1;
			// Selection sort on the number after the first seven characters of each name, so a
			// name like Student12 sorts as 11. Each pass swaps the smallest remaining student into
			// slot i and only then reads its StudentControl, which keeps studentControls[i] paired
			// with students[i]. A name whose tail is not an integer throws.
			int minNum = num; int minIndex = i;
			for (int j = i; j < students.Length; j++) 
			{
				num = int.Parse(students[j].name.Substring(7)) - 1;
				if (num < minNum) 
				{
					minNum = num; minIndex = j; 
				}
			}
			GameObject temp = students[i];
			students[i] = students[minIndex];
			students[minIndex] = temp;
			
			studentControls.Add(students[i].GetComponent<StudentControl>());
			studentControls[i].InitStudent();
		}
		
		getOnAreas = GameObject.FindGameObjectsWithTag("GetOnArea");
		getOnAreasControls = new List<StopStage>();
		for (int i = 0; i < getOnAreas.Length; i++) 
		{
			getOnAreasControls.Add(getOnAreas[i].GetComponent<StopStage>());
		}
		// Both area lists are handed over before the Init call further down.
		LevelPathFreshControl.GetInstance().AddDestination(getOnAreasControls);
		
		
		getOffAreas = GameObject.FindGameObjectsWithTag("GetOffArea");
		getOffAreasControls = new List<StopStage>();
		for (int i = 0; i < getOffAreas.Length; i++) 
		{
			getOffAreasControls.Add(getOffAreas[i].GetComponent<StopStage>());
		}
		LevelPathFreshControl.GetInstance().AddDestination(getOffAreasControls);
		
		//图标显示 初始化线顺序
		LevelPathFreshControl.GetInstance().Init();
		
		//不载小地图上的区域显示标记 最后区域
		for (int i = getOffAreasControls.Count - 1; i >= 0; i--) 
		{
			// Walks backwards so RemoveAt does not skip an item. Last stops go to the minimap with
			// their own finishIndex and then leave the list, so the loops below never give them
			// students.
			if (getOffAreasControls[i].isLastStop) 
			{
				GameMain.GetInstance().miniMap.AddFinishTarget(getOffAreasControls[i], getOffAreasControls[i].finishIndex);
				getOffAreasControls.RemoveAt(i);
			}
		}

		//初始化 上下车区域的学生
		if (getOnAreas.Length != 0) {
			
			//学生到最进的区域
			for (int i = 0; i < students.Length; i++) 
			{
				// Each student goes to the get-on area nearest by straight-line distance, and a
				// tie keeps the lower index. It is the student's parent transform that gets
				// reparented, zeroed and turned -90 degrees about the vertical axis.
				float distance = Vector3.Distance(students[i].transform.position, getOnAreas[0].transform.position);
				float minDistance = distance;
				int index = 0;
				for (int j = 1; j < getOnAreas.Length; j++) 
				{
					distance = Vector3.Distance(students[i].transform.position, getOnAreas[j].transform.position);
					if (distance < minDistance) 
					{
						index = j;
						minDistance = distance;
					} 
				}
				getOnAreasControls[index].AddStudent(studentControls[i]);
				students[i].transform.parent.parent = getOnAreasControls[index].transform;
				students[i].transform.parent.localPosition = Vector3.zero;
				students[i].transform.parent.localRotation = Quaternion.Euler(Vector3.up * -90.0f);
				// State 0 marks students starting at a get-on area; the else branch uses 1, with
				// the student hidden at its get-off area.
				studentControls[i].studentState = 0;
				studentControls[i].InitStudent();
			}
			
			//学生的目的地
			int begin = Random.Range(0, students.Length - 1);
			int offAreaIndex = 0;
			for (int i = 0; i < students.Length; i++) 
			{
				// Destinations are dealt round-robin from a random start: with 5 students, 2
				// remaining get-off areas and begin 1, the areas are 1,0,1,0,1. At least one
				// get-off area must remain after the last stops are removed, or the modulo divides
				// by zero.
				offAreaIndex = (i + begin) % getOffAreasControls.Count;
				getOffAreasControls[offAreaIndex].AddStudent(studentControls[i]);
			}
			
			//把所有的起始点 终点加到小地图上面
			for (int i = 0; i < getOnAreasControls.Count; i++) 
			{
				GameMain.GetInstance().miniMap.AddTask(getOnAreasControls[i]);
			}
			
			for (int i = 0; i < getOffAreasControls.Count; i++) 
			{
				GameMain.GetInstance().miniMap.AddFinishTarget(getOffAreasControls[i], 0);
			}
			
		}else {
			
			// With no get-on areas, the get-off areas themselves become minimap tasks, and each
			// student starts parented to its destination, hidden, in state 1.
			for (int i = 0; i < getOffAreasControls.Count; i++) 
			{
				GameMain.GetInstance().miniMap.AddTask(getOffAreasControls[i]);
			}
			
			//学生的目的地
			int begin = Random.Range(0, students.Length - 1);
			int offAreaIndex = 0;
			for (int i = 0; i < students.Length; i++) 
			{
				offAreaIndex = (i + begin) % getOffAreasControls.Count;
				getOffAreasControls[offAreaIndex].AddStudent(studentControls[i]);
				
				students[i].transform.parent.parent = getOffAreasControls[offAreaIndex].transform;
				students[i].transform.parent.localPosition = Vector3.zero;
				students[i].transform.parent.localRotation = Quaternion.Euler(Vector3.up * -90.0f);
				studentControls[i].studentState = 1;
				studentControls[i].InitStudent();
				
				students[i].SetActive(false);
			}
		}
		
		//启动声音
		PlayCarStartUpSound();
		// The engine loop starts 3 seconds after the start-up sound. Invoke finds the method by
		// name, so renaming PlayMotoSound silently breaks it.
		Invoke("PlayMotoSound" , 3);
	}
	
	// Update is called once per frame
	void Update () {
		// Steering moves toward the target by steeringSpeed degrees per second, and only the front
		// wheels steer: at a speed of 10, going from 0 to a target of 30 takes 3 seconds.
		currentSteerAngle = Mathf.MoveTowards(currentSteerAngle, targetSteeringAngle, steeringSpeed * Time.deltaTime);
		wfl.steerAngle = currentSteerAngle;
		wfr.steerAngle = currentSteerAngle;
		
		GetComponent<Rigidbody>().centerOfMass = rigidbodyCenter;
		
		//超出地图的范围出现 游戏结束
		if (transform.position.y < -10.0f) 
		{
			GameData.isGameOver = true;
			GameOverMenu.GetInstance().SetGameOverTitleHeigh(0.4235f);
		}
		
		// While every wheel has under 1 torque, the timer resets and emission sits at half of
		// maxParticleCount. Under power, gasTime counts down from gastLimitTime, giving a burst
		// that fades linearly: with 100 and 2 s, emission is 100 at the start, 75 after 1 s, and
		// 50 from 2 s on.
		if (wbr.motorTorque < 1.0f && wbl.motorTorque < 1.0f && wfr.motorTorque < 1.0f && wfl.motorTorque < 1.0f) 
		{
			gasTime = gastLimitTime;
			particleCount = maxParticleCount / 2;
		} else {
			gasTime -= Time.deltaTime;
			if (exhaustType == 1) {
				if (gasTime > 0) {
					particleCount = (gasTime / gastLimitTime + 1) * (maxParticleCount / 2);
				} else {
					particleCount = maxParticleCount / 2;
				} 
			} else {
				
				if (gasTime > 0) {
					particleCount = (gasTime / gastLimitTime + 1) * (maxParticleCount) / 2;
				} else {
					particleCount = maxParticleCount / 2;
				}
				
			}
		}
		
		for (int i = 0; i < exhausts.Length; i++) 
		{
			exhausts[i].maxEmission = particleCount;
			exhausts[i].minEmission = particleCount;
		}
		
		if (leftLight != null) 
		{
			// Both lamps show only at a brake torque of exactly 100. While the front-left wheel is
			// driven, a steer beyond 5 degrees either way then overrides this with a single lamp.
			// Only leftLight is null-checked, so rightLight must be set whenever leftLight is.
			if (nowCarBreakToque == 100.0f) 
			{
				rightLight.SetActive(true);
				leftLight.SetActive(true);
			} else {
				rightLight.SetActive(false);
				leftLight.SetActive(false);
			}
			
			
			if (wfl.motorTorque > 0) 
			{
				if (wfl.steerAngle > 5.0f){ 
					
					rightLight.SetActive(true);
					leftLight.SetActive(false);
				}
				if (wfl.steerAngle < -5) 
				{
					rightLight.SetActive(false);
					leftLight.SetActive(true);
				}
			}
		}
		
		// Brakes are applied whenever the front-right wheel's motor torque is exactly zero and
		// released otherwise. Engine pitch and volume move 0.01 per frame, not per second. They
		// settle at 0.5 when idle, and at 0.95 pitch and GameData.soundValue volume under power.
		if (wfr.motorTorque == 0) 
		{
			wfl.brakeTorque = nowCarBreakToque; 
			wfr.brakeTorque = nowCarBreakToque; 
			wbl.brakeTorque = nowCarBreakToque;
			wbr.brakeTorque = nowCarBreakToque;
			
			if (motoSound.pitch > 0.5f) 
			{
				motoSound.pitch -= 0.01f;
			}
			if (motoSound.volume > 0.5f) 
			{
				motoSound.volume -= 0.01f;
			}
			
		}else {
			wfl.brakeTorque = 0; 
			wfr.brakeTorque = 0; 
			wbl.brakeTorque = 0;
			wbr.brakeTorque = 0;
			if (motoSound.pitch < 0.95f) 
			{
				motoSound.pitch += 0.01f;
			}
			if (motoSound.volume < GameData.soundValue) 
			{
				motoSound.volume += 0.01f;
			}
		}
	}
	
	/// <summary>
	/// Opens the door of car.
	/// </summary>
	public void OpenDoor () 
	{  
		// Does nothing while currentParkingArea is null, so the tutorial hears of a door opening
		// only at an area.
		if (currentParkingArea != null) 
		{
			currentParkingArea.BeginMission(0);//Open Door 
			GameMain.GetInstance().tutorial.OnOpenDoor();
		} 
	}
	
	public void CloseDoor()
	{
		if (currentParkingArea != null) 
		{
			currentParkingArea.FinishMission();
			GameMain.GetInstance().tutorial.OnCloseDoor();
		}
	}
	
	public void NextPassagerGetOn () 
	{
		if (currentParkingArea != null) 
		{
			currentParkingArea.NextPassagerGetOn();
		}
	}
	
	public void NextPassagerGetOff() 
	{
		Debug.Log("Car : NextPassagerGetOff" );
		// The win check runs only in levels with get-on areas, and it runs before the drop-off is
		// passed on. It needs a non-zero get-off count equal to the get-on count and no finish
		// targets left on the minimap.
		if (getOnAreas.Length != 0 ) {
			
			if (getOffStudentCount != 0 && 
				getOffStudentCount == getOnStudentCount) {
				if (GameMain.GetInstance().miniMap.finishTargets.Count == 0) 
				{
					GameMain.GetInstance().ShowWinMenu();
				}
			}
		} 

		if (currentParkingArea != null) 
		{
			currentParkingArea.NextPassagerGetOff();
		}
	}
	
	
	public void SetGlassCameraEnable (bool flag) 
	{
		for (int i = 0; i < glassCameras.Length; i++) 
		{
			glassCameras[i].enabled = flag;
		}
	}
	

	/// <summary>
	/// Snaps the wheels at once by setting both angles, unlike SteerAngle, which only sets the
	/// target that Update eases toward.
	/// </summary>
	public void SetSteerAngle (float steeringAngle) 
	{
		currentSteerAngle = steeringAngle;
		targetSteeringAngle = steeringAngle;
	}
	
	public void SteerAngle(float steeringAngle) 
	{
		targetSteeringAngle = steeringAngle;
		// Any angle beyond 1 degree either way counts as turning the wheel for the tutorial.
		if (Mathf.Abs(targetSteeringAngle) > 1) 
		{
			GameMain.GetInstance().tutorial.OnSteerWheel();
		}
	}
	
	public void PlayCarStartUpSound()
	{
		if (carStart != null) 
		{
			carStart.mute = !GameData.isOnSound;
			carStart.volume = GameData.soundValue;
			carStart.Play();
		}
	}
	
	public void PlayMotoSound()
	{
		motoSound.mute = !GameData.isOnSound;
		motoSound.Play();
	}
	
}
