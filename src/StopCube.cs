/*
 * Times how long the object named Car stays inside this trigger. Entry stores the car and starts
 * the clock, and Update adds frame time while it is inside. Exit resets the clock, disables the
 * door toggle, clears the car's parking area and clears the stage's winOver so the stop can be
 * completed again.
 */
using UnityEngine;

public class StopCube : MonoBehaviour
{
    public float time = 0f;
    public GameObject hitObject;
    public StopStage stage;
    public bool inTrigger = false;

    void Start()
    {

    }

    void Update()
    {
        if (inTrigger)
        {
            time += Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody.gameObject.name.Equals("Car"))
        {
            hitObject = other.attachedRigidbody.gameObject;
            time = 0f;
            inTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody.gameObject.name.Equals("Car"))
        {
            time = 0f;
            hitObject = null;
            inTrigger = false;
            GameMain.GetInstance().SetDoorToggleEnable(false);
            Car.GetInstance().currentParkingArea = null;
            stage.winOver = false;
        }
    }
}
