/*
 * Holds settings and per-level state as static fields shared across scenes, plus static helpers
 * for loading scenes. Reset clears the end-of-level flags and the NPC traffic before a new run.
 * gameTime is the value that DongtaiBody reduces by 3 on a first hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour {
	
	public static float levelTotalTime;
	
	public static bool isPC 
	{
		get {
			// Desktop players, web players and editors on macOS and Windows count as PC; any other
			// platform returns false.
			if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor) 
			{
				return true;
			}
			return false;
		}
	}
	
	public static GameObject loadingPlayerPrefs;
	
	
	public static bool isActiveGasBtn = true;
	
	public static bool isOnSound = true;
	public static bool isOnBgm = true;
	
	public static float soundValue = 1.0f;
	public static float bgmValue = 1.0f;
	
	public static bool isStop = false;
	public static float gameTime = 30.0f;
	public static bool isGameOver = false;
	public static bool isWin = false;
	
	public static int winGold = 20;
	
	public static int currentLevel = 1;
	public static int lockLevel = 30;
	public static int totalLevel = 30;
	
	
	public static bool isDebugVersioin = false;
	public static bool isEnglisgVersion = false;
	
	//0 passer-by 1 dog 2 bus crash 3 time out  4 student
	public static string [] gameOverMsg = {
		"You just bumped\ninto a passer-by.",  
		"You just bumped\ninto a dog." , 
		"Bus crash.", 
		"Time out.",  
		"You just bumped\ninto a student."
	};
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void Reset () 
	{
		isGameOver  = false;
		isStop = false;
		isWin = false;
		
		isActiveGasBtn = true;
		if (TrafficTest.single != null) 
		{
			TrafficTest.single.ClearNpcCars();
		}
	}
	
	public static void SetSound (bool isOn)
	{
		isOnSound = isOn;
	}
	
	/// <summary>
	/// Because these coroutines are static, they run only when a MonoBehaviour passes them to
	/// StartCoroutine; Wait just pauses the caller's coroutine.
	/// </summary>
	public static IEnumerator WaitAndLoadLevel (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevelAsync("LoadLevelScene");
	}
	
	public static IEnumerator Wait (float waitTime) {
		yield return new WaitForSeconds(waitTime);
	}
	
	public static void InstantiateLoading () 
	{
		// loadingPlayerPrefs must be set first, as ChooseLevelControl.Start does.
		Instantiate(loadingPlayerPrefs);
	}
	
	public static void MoreGames () {
		// Opens a store search through the platform's URL handler.
		Application.OpenURL("market://search?q=pub:ExampleStudio");
	}
	
	public static void Rate () {
		Debug.Log("Rate");
	}
	
	public static void LoadChooseLevel () {
		Application.LoadLevel("ChooseLevel");
	}
	
	public static void LoadStartSurface () 
	{
		Application.LoadLevel("StartSurface");
	}
	
	public static void LoadLoading () 
	{
		Application.LoadLevel("Loading");
	}
}
