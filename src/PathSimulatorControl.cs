/*
 * Drives the route progress bar and the countdown to the current stop. The static instance is set
 * in Awake. FreshTargetPosition places the bus and stretches the tiled path by a fraction from 0
 * to 1. While counting and the game is not stopped, Update shows the destination's remaining
 * seconds as MM:SS, turns red once the time runs out, and subtracts frame time from the stop's own
 * leftSecondTime.
 */
using UnityEngine;

public class PathSimulatorControl : MonoBehaviour {
	public tk2dSprite busSprite;
	public tk2dSprite schoolSprite;
	public tk2dTiledSprite pathTileSprite;
	public Vector2 dimensionsVector;

	public tk2dSprite percentSpriteMode;
	public GameObject counterGameObject;
	public tk2dTextMesh counterTextMesh;
	public StopStage currentDestination;
	public bool inCounting = false;

	public Color warningColor;
	Color generalColor;

	private static PathSimulatorControl instance = null;

	public static PathSimulatorControl GetInstance()
	{
		return instance;
	}
	void Awake(){
		
		instance = this;
		percentSpriteMode.gameObject.SetActive(false);
		
	}
	// Use this for initialization
	void Start () {
		dimensionsVector = pathTileSprite.dimensions;
		dimensionsVector.x = 0;
		pathTileSprite.dimensions = dimensionsVector;
		generalColor = counterTextMesh.color;
		warningColor = new Color(1,0,0,1);
		CloseCounter();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!GameData.isStop && inCounting)
		{
			if (currentDestination.leftSecondTime > 0)
			{
				// 125.7 seconds truncates to 125 and prints 02:05.
				counterTextMesh.text = ((int)(currentDestination.leftSecondTime) / 60).ToString("D2") + ":" +((int) (currentDestination.leftSecondTime) % 60).ToString("D2");
				counterTextMesh.color = generalColor;
			}
			else
			{
				// Integer division and remainder keep the sign, so Abs is applied to each part:
				// -65.3 gives -1 and -5, printed "-01:05".
				counterTextMesh.text = "-" + (Mathf.Abs((int)(currentDestination.leftSecondTime) / 60)).ToString("D2") + ":" +(Mathf.Abs((int) (currentDestination.leftSecondTime) % 60)).ToString("D2");
				counterTextMesh.color = warningColor;
			}
			counterTextMesh.Commit();

			currentDestination.leftSecondTime -= Time.deltaTime;
		}
	}

	public void FreshTargetPosition(float percent)
	{
		// A percent of 0 puts the bus at x -1.1 and a zero-width path; 1 puts it at 0.9 with a
		// width of 475.
		busSprite.gameObject.transform.localPosition = new Vector3( -1.1f + percent * 2,0.07f, 0.015f);
		dimensionsVector.x = (percent * 475);
		pathTileSprite.dimensions = dimensionsVector;
	}

	public void SetSchoolPosition(bool lastStop)
	{
		if (lastStop)
		{
			schoolSprite.gameObject.transform.localPosition = new Vector3(0.95f, 0.07f, 0.02f);
		}
		else
		{
			schoolSprite.gameObject.transform.localPosition = new Vector3(-0.94f, 0.07f, 0.02f);
		}
	}

	public void CloseCounter(){
		counterGameObject.SetActive(false);
		inCounting = false;
	}

	/// <summary>
	/// Null keeps the previous destination, and the -1 sentinel leaves the counter where it is;
	/// otherwise 0.5 centers it at x 0.
	/// </summary>
	public void ShowCounter(StopStage newDestination = null, float positionPercent = -1)
	{
		if (newDestination != null)
		{
			currentDestination = newDestination;
		}


		inCounting = true;
		if (positionPercent != -1)
		{
			counterGameObject.transform.localPosition = new Vector3(-1 + 2 * positionPercent, -0.07f, -0.02f);
		}
		currentDestination.FreshStationState(1);
		counterGameObject.SetActive(true);
	}
}
