/*
 * Shows a tip once the object has been rendered and is within 40 units of the car.
 * OnWillRenderObject stamps curTime, and Update treats a changed curTime as "rendered since the
 * last frame". Once inCameraView is true, Update skips every check.
 */
using UnityEngine;

public class IsRendering : MonoBehaviour {
	public bool inCameraView=false;
	public string tipName;
	public float lastTime=0;
	public float curTime; 
	public float distance;
	void Update () {
		if(!inCameraView&&Car.GetInstance()!=null){
			 if(lastTime!=curTime){
			 	distance = Vector3.Distance(gameObject.transform.position, Car.GetInstance().gameObject.transform.position);
			 	if(distance<40){
			 		inCameraView = true;
			 		GameMain.GetInstance().OnShowTip(tipName);
			 	}
		    }
		    else inCameraView = false;
		    lastTime = curTime;
        }
    }
 
    void OnWillRenderObject() {
        curTime = Time.time;
    }
}
