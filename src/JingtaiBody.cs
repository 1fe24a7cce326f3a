/*
 * Gives a scene body a type string. When an object named "Car" or "Carrier" hits a body typed
 * "Student" or "Human", the game ends: the title is placed, the hit sound plays if sound is on,
 * and the device vibrates. Any other type only logs.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour {
	public string type="Building";
	public AudioSource hitSound;
		
	public bool Human()
	{
		if(type=="Student" || type=="Human")
			return true;

		return false;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log(this.gameObject.name+" -> "+this.gameObject.transform.root.gameObject.name+"  __> "+collision.gameObject.name);
		
		if(collision.gameObject.name=="Car" || collision.gameObject.name=="Carrier")
		{
			if(Human())
			{
				GameData.isGameOver = true;
				GameOverMenu.GetInstance().SetGameOverTitleHeigh(0.4235f);
				if(GameData.isOnSound)
				{
					hitSound.volume = GameData.soundValue;
					hitSound.Play();
				}

				Handheld.Vibrate();
			}
		}
	}
}
