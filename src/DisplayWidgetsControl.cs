/*
 * Shows a two-page overlay: the first mouse press swaps widget 0 for widget 1 by scaling, and the
 * next press destroys the whole object.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {

	public GameObject[] widgets;
	
	private int currentWidgetIndex;
	
	// Use this for initialization
	void Start () {
		
		PlayerPrefs.SetInt("Display", -1);
		if (PlayerPrefs.GetInt("Display", -1) == 1) 
		{
			Destroy(gameObject);
		} else {
			PlayerPrefs.SetInt("Display", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown(0)) 
		{
			OnDestroyDisplay();
		}
	}
	
	void OnGUI () 
	{
	}
	
	void OnDestroyDisplay () 
	{
		// Needs at least two widgets; hiding uses zero scale rather than deactivation.
		if (currentWidgetIndex == 0)
		{
			widgets[0].transform.localScale = Vector3.zero;
			widgets[1].transform.localScale = Vector3.one;
			currentWidgetIndex = 1;
		} else {
			
			Destroy(gameObject);
		}
	}
}
