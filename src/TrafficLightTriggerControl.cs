/*
 * A trigger at a traffic light writes its state number onto each car that enters. Entering a
 * state-0 trigger while the light index is 0 costs the player three seconds, and makes an obstacle
 * car wait.
 */
using UnityEngine;

public class TrafficLightTriggerControl : MonoBehaviour {

	// Use this for initialization
    public int trafficLightState = 0;

    public TrafficLightControl trafficLight;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.gameObject.name == "Car")
        {
            // A car that already carries state 1 skips the penalty.
            if (trafficLightState == 0 && Car.GetInstance().trafficLightState != 1)
            {
                if (trafficLight.currentLightIndex == 0)
                {
                    GameData.gameTime -= 3;
                }
				
            }
            Car.GetInstance().trafficLightState = trafficLightState;
        }
        ObstacleCarControl obstacleCar=null;
        obstacleCar = other.gameObject.transform.parent.GetComponent<ObstacleCarControl>();
        if (obstacleCar != null && other.gameObject.name == "Trigger")
        {
            if (trafficLightState == 0 && obstacleCar.trafficLightState != 1)
            {
                if (trafficLight.currentLightIndex == 0)
                {
                    // An obstacle car gets no time penalty. It takes the light's remaining time as
                    // its wait.
                    obstacleCar.waitForRedLightTime = trafficLight.lightLeftTime;
                }
            }
            obstacleCar.trafficLightState = trafficLightState;
        }
    }


}
