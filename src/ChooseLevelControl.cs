/*
 * Runs the level-selection scene: while enabled it hooks the back button to the start scene, it
 * stores the loading prefab for GameData.InstantiateLoading, and it starts the background music
 * from the sound settings.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {
	
	public tk2dSprite stripe;
	public GameObject[] pages;
	public GameObject pagesParent;
	
	public tk2dUIItem b_Goback;
	
	private int currentPage;
	public float pageInterval = 3.5f;
	
	private float deltaTime = 0.05f;
	
	private Vector3 begin;
	private Vector3 tempPos;
	private bool isTouch;
	
	public GameObject loadingPlayerPrefs;
	
	private void OnEnable()
	{
		// Removed again in OnDisable, so re-enabling never adds a second handler.
		b_Goback.OnClick += GameData.LoadStartSurface;
	}
	
	private void OnDisable()
	{
		b_Goback.OnClick -= GameData.LoadStartSurface;
	}
	
	// Use this for initialization
	void Start () {
		
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		Camera.main.audio.Play();
	}
	
	
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{
			Application.LoadLevel("StartSurface");
		}
		
	}
}
