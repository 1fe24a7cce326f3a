/*
 * Scores a car's driving against the road segments it enters: running a red light, crossing the
 * centre line, driving against the lane and crashing each raise a counter. Trigger callbacks pick
 * the current segment and reset the side. Update then reads the car's position and heading in that
 * segment's local axes every frame. Time spent heading the wrong way builds up and shows a notice
 * after two seconds.
 */
using UnityEngine;

public class TrafficDetection : MonoBehaviour {
	public bool inParkingMode = false;
	
	/// <summary>
	/// The wrong count,show :Illegal traffic 
	/// </summary>
	public int illegalTrafficCount = 0;
	/// <summary>
	/// Seconds spent heading the wrong way; grows only while GameData.isStop is false and returns
	/// to zero once the heading is acceptable again.
	/// </summary>
	private float curPastTime = 0; 
	
	public bool inCrosStraightSamber = false;
	
	
	/// <summary>
	/// Side of the segment the car is on: 0 until a reading leaves the centre band, then 1 above
	/// crossLimit and -1 below its negative.
	/// </summary>
	public int laneState = 0;
	
	/// <summary>
	/// Half-width of the centre band: a car must go from above 0.25 to below -0.25, or back, to
	/// count as crossing, so drifting inside the band counts nothing.
	/// </summary>
	private float crossLimit = 0.25f;//Position in the center of the road limit
	
	/// <summary>
	/// traffic accidents count
	/// </summary>
	public int accidentCount = 0;
	/// <summary>
	/// The car position in street straight.
	/// </summary>
	public Vector3 carPositionInStreetStraight;
	/// <summary>
	/// The current street straight.
	/// </summary>
	public GameObject currentStreetStraight;
	/// <summary>
	/// The enter street straight enter trigger.
	/// </summary>
	public bool enterStreet_Straight_EnterTrigger = false;
	/// <summary>
	/// The forward angle.
	/// </summary>
	public float forwardAngle = 0.0f;
	
	/// <summary>
	///  Whether driving in the reverse lane has already been counted
	/// </summary>
	public bool hasBeCountReverseLane = false;
	
	public AudioSource hitSound;
	
	void Start () {
		curPastTime = 0;
		illegalTrafficCount = 0;
		accidentCount = 0;
		
		laneState = 0;
		carPositionInStreetStraight = Vector3.zero;
	}
	/// <summary>
	/// Adds this frame's time and, once the total reaches 2 seconds, shows the wrong-side notice if
	/// it is not already showing.
	/// </summary>
	void WrongSide()
	{
		if (!GameData.isStop)
        {
            curPastTime+=Time.deltaTime;
        }
		if (curPastTime>=2&&!GameMain.GetInstance().theWrongSide.isShow)
        {
            GameMain.GetInstance().theWrongSide.Show();
        }
	}
	// Update is called once per frame
	void Update () {
		if (enterStreet_Straight_EnterTrigger 
			&& currentStreetStraight != null) {
		
			// Local coordinates make y tell the side of the segment whatever the segment's
			// rotation in the world.
			carPositionInStreetStraight = currentStreetStraight.transform.InverseTransformPoint(transform.position);
			forwardAngle = Vector3.Angle(currentStreetStraight.transform.right, transform.forward);
			if (laneState == 0) {
				if (carPositionInStreetStraight.y > crossLimit) {
					laneState = 1;	
				} else if (carPositionInStreetStraight.y < -crossLimit) {
					laneState = -1;
				} 
			} else if (laneState == 1) {
				// Moving from side 1 to below -0.25 counts one violation and flips the side, so
				// another count needs a crossing back above 0.25.
				if (carPositionInStreetStraight.y < -crossLimit) {
					SetIllegalTraffic();
					laneState = -1;
                    if (!GameMain.GetInstance().theYellowLine.isShow)
                    {
                        GameMain.GetInstance().theYellowLine.Show();
                    }
				} 
				
				// The angle runs from 0 to 180 against the segment's right axis, and on side 1
				// more than 135 means wrong-way. A car turned fully around reads 180 and is
				// counted once per segment, while WrongSide still runs every such frame.
				if (forwardAngle > 135.0f) {
					if (!hasBeCountReverseLane) {
					    SetIllegalTraffic();
					    hasBeCountReverseLane = true;
						WrongSide();
					  }else
					  	WrongSide();
				} else {
                     if (curPastTime!=0)
                     {
                         curPastTime = 0;
                     }
                }
			} else {//laneState == -1
				if (carPositionInStreetStraight.y > crossLimit) {
					SetIllegalTraffic();
					laneState = 1;
                    if (!GameMain.GetInstance().theYellowLine.isShow)
                    {
                        GameMain.GetInstance().theYellowLine.Show();
                    }
				}
				
				// Mirror of side 1: on side -1 the car must face against the right axis, so any
				// angle below 45 degrees is wrong-way.
				if (forwardAngle < 45.0f) {
					if (!hasBeCountReverseLane) {
					    SetIllegalTraffic();
					    hasBeCountReverseLane = true;
						WrongSide();
					}else
					    WrongSide();
				} else {
                    if (curPastTime!=0)
                    {
                        curPastTime = 0;
                    }
                }
			}
		}
		
 
	}
	
	void OnTriggerEnter (Collider other) {
		
		//Red light running detection
		float detectionAngle = 30.0f;
			if (other.gameObject.name.Equals("TrafficLightTrigger")) 
			{
				float angleDir = Vector3.Angle(transform.forward, other.collider.gameObject.transform.position-transform.position);	
				// Under 90 degrees means the trigger lies ahead of the car, so a light trigger
				// behind the car counts nothing.
				if (angleDir < 90.0f) {
					// Counts only when the car heads within 30 degrees of the trigger's forward
					// axis and the light on its parent is red: 20 degrees counts, 40 does not.
					float angleToLightSensorQuaternion = Vector3.Angle(transform.forward, other.collider.gameObject.transform.forward);
					
					TrafficLightControl trafficLightControl = other.collider.gameObject.transform.parent.gameObject.GetComponent("TrafficLightControl") as TrafficLightControl;
					if (angleToLightSensorQuaternion < detectionAngle && trafficLightControl != null && trafficLightControl.RedLightState) {
                        if (!GameMain.GetInstance().ranTheRedLight.isShow)
                        {
                            GameMain.GetInstance().ranTheRedLight.Show();
                        }
						SetIllegalTraffic();
					}
				}				
			}
			
			//Determine whether to cross the street
			if ( (other.gameObject.name.Equals("Street_Straight") && other.gameObject.transform.parent != null && other.gameObject.transform.parent.gameObject.name.Equals("StreetRoads"))
			||
			 (other.gameObject.name.Equals("Rectangle001") && other.gameObject.transform.parent != null && other.gameObject.transform.parent.gameObject.name.Equals("bridge"))
			) {
				// A road body or bridge deck matched by its own name and its parent's name becomes
				// the reference for lane tracking; its first reading picks the side afresh.
				inCrosStraightSamber = true;
				currentStreetStraight = other.gameObject;
				enterStreet_Straight_EnterTrigger = true;
				laneState = 0;
			} 
			
			if (other.gameObject.name.Equals("Street_Straight_EnterTrigger") && other.gameObject.transform.parent != null) {
				if (other.gameObject.transform.parent.gameObject.name.Equals("Street_Straight")
				|| other.gameObject.transform.parent.gameObject.name.Equals("bridge")) {
				
						currentStreetStraight = other.gameObject;
						enterStreet_Straight_EnterTrigger = true;
						// Entering a new segment resets the one-time wrong-way count and the side,
						// which the new segment's axes read afresh.
						hasBeCountReverseLane = false;
						laneState = 0;
				} 
			}
	}
	
	void OnTriggerExit(Collider other) {
	  
        
		
		//Determine whether to cross the street
		if ( (other.gameObject.name.Equals("Street_Straight") && other.gameObject.transform.parent != null && other.gameObject.transform.parent.gameObject.name.Equals("StreetRoads"))
			||
			(other.gameObject.name.Equals("Rectangle001") && other.gameObject.transform.parent != null && other.gameObject.transform.parent.gameObject.name.Equals("bridge"))
			) {
			
			inCrosStraightSamber = false;
		}		
		
		if (other.gameObject.name.Equals("Street_Straight_EnterTrigger") && other.gameObject.transform.parent != null) {
			 if (other.gameObject.transform.parent.gameObject.name.Equals("Street_Straight") || other.gameObject.transform.parent.gameObject.name.Equals("bridge")) {
				// Ending tracking here makes Update skip every lane check until another segment is
				// entered. Leaving the road body only clears inCrosStraightSamber.
				enterStreet_Straight_EnterTrigger = false;
				currentStreetStraight = null;
			} 
		}

	}
	
	
	public void SetIllegalTraffic() {
		   illegalTrafficCount++;
	}
	
void OnCollisionEnter(Collision collision) {
    	 //car crash detection
    	 if (collision.gameObject.transform.root.gameObject.name.Equals("City")) {
    	 	// Under the root named City, every object counts as a crash except CityMain,
    	 	// CitySuburb and the bridge deck matched by its parent's name.
    	 	if (!collision.gameObject.name.Equals("CityMain") && !collision.gameObject.name.Equals("CitySuburb") && 
    	 	!(collision.gameObject.name.Equals("Rectangle001") && collision.transform.parent!= null && collision.transform.parent.gameObject.name.Equals("bridge"))) {
				HitCityStaticBuildings();
    	 		accidentCount++;
    	 	}
    	 } else {
			 // Outside that root, every collider counts unless it carries a JingtaiBody whose
			 // Human() returns true.
			 JingtaiBody jingtaiBody = collision.collider.gameObject.GetComponent("JingtaiBody") as JingtaiBody;
				if (jingtaiBody != null && jingtaiBody.Human())	
        	    {
        	    }else
            	{
				HitCityStaticBuildings();
            	accidentCount++;   
            	}
    	}
    }
	public void HitCityStaticBuildings()
	{
		TimeReduceControl.ShowTimeReduce();
        if (GameData.isOnSound)
        {
            hitSound.volume = GameData.soundValue;
            hitSound.Play();
        }
	}
}
