/*
 * Freezes the rigidbody while GameData.isStop is true and gives back its saved motion when it
 * turns false.
 */
using UnityEngine;

public class physicStop : MonoBehaviour {
    private Vector3 saveVelocity;
    private Vector3 saveAngleVelocity;
    private bool hasSave;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {

        // hasSave makes each change run once. Velocities are saved before the body turns kinematic
        // and are restored after it becomes dynamic again.
        if (GameData.isStop && !hasSave)
        {
            hasSave = true;
            saveVelocity = rigidbody.velocity;
            saveAngleVelocity = rigidbody.angularVelocity;
            rigidbody.isKinematic = true;
        }
        if (!GameData.isStop && hasSave)
        {
            rigidbody.isKinematic = false;
            hasSave = false;
            rigidbody.velocity = saveVelocity;
            rigidbody.angularVelocity = saveAngleVelocity;
        }
        

	}


    void FixUpdate()
    {

    }
}
