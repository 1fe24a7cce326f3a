/*
 * Holds a prefab reference; Update only logs each frame.
 */
using UnityEngine;

public class LoadingWidgetInstance : MonoBehaviour {
	
	public GameObject loadingPlayerPrefs;

	void Start () 
	{
	}
	
	void Update () 
	{
		Debug.Log("Update Instantiate");
	}
}
