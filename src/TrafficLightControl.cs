using UnityEngine;

public class TrafficLightControl : MonoBehaviour {
	
	public GameObject[] lights;//lights
	public int[] lightTimes;//lights time
	public float lightLeftTime;//LightLeftTime
	public float initTimeOffset;//Initial offset, to give a variety of traffic, in different locations, the deviation can be set to 1.
	
	/// <summary>
	/// Index 0 is red (see RedLightState); the cycle starts at 1.
	/// </summary>
	public int currentLightIndex = 1;
	
	/// <summary>
	/// Whether the red light is on
	/// </summary>
	public bool RedLightState {
		get{
			if(currentLightIndex == 0){
				return true;
			}
			return false;
		}
		
	}
	// Use this for initialization
	void Start () {
		// Exactly three lights are expected; the cycle below also wraps at 3.
		for(int i=0;i<3;i++){
			lights[i].SetActive(false);
		}
		for (int i = 0; i < lightTimes.Length; i++) {
			// Times and the offset are doubled, so a configured 5 lasts 10 seconds of unpaused
			// time.
			lightTimes[i] *= 2;
		}
		initTimeOffset *= 2;
		lightLeftTime = lightTimes[currentLightIndex] + initTimeOffset;
		lights[currentLightIndex].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
        if (GameData.isStop==false)
            {
        		lightLeftTime -= Time.deltaTime;
        		if(lightLeftTime < 0.0f){
           			lights[currentLightIndex].SetActive(false);
           			currentLightIndex++;
           			currentLightIndex = currentLightIndex%3;
           			// Any overshoot below zero is dropped. The offset only delays the first phase.
           			lightLeftTime = lightTimes[currentLightIndex];
           			lights[currentLightIndex].SetActive(true);
        		}
            }
	}
}
