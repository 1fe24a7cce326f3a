/*
 * Fills empty reserveList slots by finding scene objects named at the same index of
 * reserveListName, keeps this object and every reserved object alive across scene loads, then
 * loads the StartSurface scene.
 */
using UnityEngine;

public class ParkingLotsControl : MonoBehaviour {
	public string[] reserveListName;
	public GameObject[] reserveList;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < reserveList.Length; i++)
		{
			// Slots beyond the end of the name array are never looked up.
			if(i < reserveListName.Length)
			{
				if(reserveList[i] == null)
				{
					reserveList[i] = GameObject.Find(reserveListName[i]);
				}
			}
		}

		DontDestroyOnLoad(gameObject);
		for (int i = 0; i < reserveList.Length; i++)
		{
			
			DontDestroyOnLoad(reserveList[i]);
		}
		Application.LoadLevel("StartSurface");
	}
}
