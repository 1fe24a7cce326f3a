/*
 * Drives the step-by-step on-screen tutorial for levels 1 to 3. Start picks that level's array of
 * tip objects, starts the pulsing highlight circles and locks some driving controls. Game events
 * such as gas, brake, doors, mini map, gearbox and steering call the handlers below, which check
 * the current tip's object name and advance currentTutorialIndex: the old tip is hidden and the
 * next is shown, often after a delay through Invoke. Showing a tip moves the next button and the
 * circles onto it, and running past the end of the array calls EndTutorial, which deactivates the
 * tutorial and re-enables the locked controls.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class TutorialControl : MonoBehaviour {
	
	/// <summary>
	/// Seconds for one pulse of each circle's scale and fade loop.
	/// </summary>
	public float animationTime = 0.5f;
	
	/// <summary>
	/// Delays only circle2's scale loop, so the two rings pulse out of step; its fade starts at
	/// once.
	/// </summary>
	public float clrcleDelayTime = 0.1f;
	
	/// <summary>
	/// Seconds the parking tip stays visible before it is hidden.
	/// </summary>
	public float tipShowTime = 2.0f;
	
	/// <summary>
	/// Active tip array, set in Start from one of the level arrays and indexed by
	/// currentTutorialIndex.
	/// </summary>
	public GameObject[] tutorials;
	//for level1
	public GameObject[] tutorialLevel1;

    public GameObject[] tutorialLevel2;
	//for level3
    public GameObject[] tutorialLevel3;
		
	/// <summary>
	/// Start routes every button here to NextMessage, but only a click on next advances the
	/// tutorial.
	/// </summary>
	public tk2dUIItem[] nextbtns;
	
	public tk2dUIItem next;
	public tk2dUIItem backdropButton;
	
	/// <summary>
	/// May run past the end of tutorials; every handler checks the bounds before reading a tip.
	/// </summary>
	public int currentTutorialIndex;
	
	Color alphaColor;
	
	public Transform circleParent;
	
	public Transform circle1;
	
	public tk2dSprite circle1Sprite;
		
	public Transform circle2;
	
	public tk2dSprite circle2Sprite;
	
	/// <summary>
	/// x is the circles' starting scale and y the scale each loop grows to.
	/// </summary>
	public Vector2 tweenLimit;
	
	public bool showTutorial = false;

	public Transform carTransform;
	
	public StopStage[] parkingAreas;
	
	public List<StopStage> missionAreas = new List<StopStage>();
	
	public float minDistance = 15;
	
	public Vector3 distanceVector;
	
	public float currentDistance;

	public float minAngle = 10;
	public float currentAngle;
		
	public bool showParkingTip = true;
	
	/// <summary>
	/// Step counter for BeginShowTutorial: 0 on its first call, 1 afterwards.
	/// </summary>
	public int state = 0;
	
	
	void Start () {
		carTransform = Car.GetInstance().transform;
		// Only stop areas flagged isGetOnArea are kept in missionAreas.
		parkingAreas = (StopStage[])FindObjectsOfType(typeof(StopStage));
		for(int i = 0;i<parkingAreas.Length; i++){
			if(parkingAreas[i].isGetOnArea){
				missionAreas.Add(parkingAreas[i]);
			}
		}
		
		// Hides all three levels' tips so only the chosen level's tips can appear.
		HideAllTutorial();
		
		circle1Sprite = circle1.gameObject.GetComponent<tk2dSprite>();
		circle2Sprite = circle2.gameObject.GetComponent<tk2dSprite>();
		
		alphaColor = Color.white;
		alphaColor.a = 0;
		
		// Must follow fetching the sprites and building alphaColor, since the tweens use both.
		TweenCircles ();
		
		for (int i = 0; i < nextbtns.Length; i++) 
		nextbtns [i].OnClickUIItem += NextMessage;
		
		currentTutorialIndex = 0;
		
		PlayerPrefs.SetInt("Tutorial",1);
		// Levels 1, 2 and 3 turn on both the tutorial and the parking tip; any other level turns
		// both off.
		if (GameData.currentLevel == 1 
			|| GameData.currentLevel == 2 
			|| (GameData.currentLevel == 3 && PlayerPrefs.GetInt("Tutorial",1)== 1)) {
			showTutorial = true;
			showParkingTip = true;
		} else {
			showTutorial = false;
			showParkingTip = false;
		}
		PlayerPrefs.SetInt("Tutorial",0);
		// Level 1 locks tie rod and gas until their tips appear and shows the first tip at once;
		// level 2 waits for BeginShowTutorial; other levels end the tutorial immediately.
		if (GameData.currentLevel == 1) {
			GameMain.GetInstance().TierodButton.UIitemEnable = false;
			GameMain.GetInstance().gasButton.enabled = false;
			tutorials = tutorialLevel1;
			ShowCurrentTutorialTip(false);
		}
		else if (GameData.currentLevel == 2) {
			GameMain.GetInstance().gasButton.enabled = false;
			tutorials = tutorialLevel2;
		}
		else if(GameData.currentLevel == 3){
			tutorials = tutorialLevel3;
			ShowCurrentTutorialTip(false);
		}
		else {
			EndTutorial();
		}
	}
	
	public void TweenCircles(){
		HOTween.Kill(circle1);
		circle1.localScale = Vector3.one * tweenLimit.x;
		// Each ring grows linearly from tweenLimit.x to tweenLimit.y while fading from white to
		// transparent, restarting forever.
		HOTween.To(circle1, animationTime, new TweenParms().Prop("localScale", Vector3.one * tweenLimit.y).Ease(EaseType.Linear).Loops(-1,LoopType.Restart));			
		circle1Sprite.color = Color.white;
		HOTween.To(circle1Sprite, animationTime, new TweenParms().Prop("color", alphaColor).Ease(EaseType.Linear).Loops(-1,LoopType.Restart));
		
		HOTween.Kill(circle2);
		circle2.localScale = Vector3.one * tweenLimit.x;
		HOTween.To(circle2, animationTime, new TweenParms().Prop("localScale", Vector3.one * tweenLimit.y).Ease(EaseType.Linear).Loops(-1,LoopType.Restart).Delay(clrcleDelayTime));	
		circle2Sprite.color = Color.white;
		HOTween.To(circle2Sprite, animationTime, new TweenParms().Prop("color", alphaColor).Ease(EaseType.Linear).Loops(-1,LoopType.Restart));		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Treats the call as a click on the next button.
	/// </summary>
	public void NextMessage(){
		NextMessage(next);
	}
	
	public void NextMessage(tk2dUIItem item){
		// Ignores clicks once both the tutorial and the parking tip are switched off.
		if(!showParkingTip && !showTutorial){
			return;
		}
		Debug.Log("NextMessage Event");
		if (item == next) {
			// Passes false so the tip is hidden even on level 1 or on a map1 tip.
			HideCurrentTutorialTip (false);
			currentTutorialIndex++;
			ShowCurrentTutorialTip(true);
		}
	}
	
	public void HideAllTutorial(){
		int i = 0;
		for(i=0;i<tutorialLevel1.Length;i++){
			tutorialLevel1[i].SetActive(false);
		}			
		for(i=0;i<tutorialLevel2.Length;i++){
			tutorialLevel2[i].SetActive(false);
		}
		for(i=0;i<tutorialLevel3.Length;i++){
			tutorialLevel3[i].SetActive(false);
		}		
	}
	
	public void EndTutorial(){
		this.gameObject.SetActive(false);
		this.gameObject.transform.localScale = Vector3.zero;
		Debug.Log(" EndTutorial");
		next.gameObject.SetActive(false);
		circleParent.gameObject.SetActive(false);
		
		// show gearbox tip
		GameMain.GetInstance().gasbtnCon.ShowTipClone();
		GameMain.GetInstance().gasButton.enabled =true;
		
		GameMain.GetInstance().stopButton.enabled = true;
		
		//show mini map closeBtn & moveBtn
		GameMain.GetInstance ().miniMap.mapCloseButton.enabled = true;
		GameMain.GetInstance ().miniMap.mapMoveButton.enabled = true;
		
		//show Tie rod btn
		GameMain.GetInstance().TierodButton.UIitemEnable = true;
	}
	
	public void BeginShowTutorial(){
		if(!showTutorial){
			return;
		}
				
		// First call only marks the state and shows the current tip; the second advances one tip
		// and switches the tutorial off.
		if(state == 0){
			state = 1;
		}else if(state == 1){
			NextMessage (next);
			showTutorial = false;
			return;
		}
		
		ShowCurrentTutorialTip(true);
	}
	
	/// <summary>
	/// With the flag true, level 1 tips and map1 tips stay visible; with false the current tip is
	/// always hidden.
	/// </summary>
	public void HideCurrentTutorialTip(bool doorToogleFlag = true){
		// not except level2 doorToogle 's show and hide
		// not except level3 level2 try_it that will invoke HideCurrentTutorialTip automatically
		if(doorToogleFlag){
			if(GameData.currentLevel == 1 || 
				(currentTutorialIndex < tutorials.Length 
				&& tutorials[currentTutorialIndex].name.Contains("map1")
				)){
				return;
			}
		}
		if(currentTutorialIndex < tutorials.Length){
			tutorials[currentTutorialIndex].SetActive(false);
		}
		next.gameObject.SetActive(false);
		circleParent.gameObject.SetActive(false);
		backdropButton.gameObject.SetActive(false);
	}
	
	public void InvokeHideCurrentTutorialTip(){
		HideCurrentTutorialTip(false);
	}
	
	/// <summary>
	/// Hides the current tip now, advances the index, and shows the next tip without the next
	/// button after time seconds.
	/// </summary>
	public void InvokeNextTutorialTipWithoutButton(float time){
		HideCurrentTutorialTip(false);
		currentTutorialIndex++;
		Invoke("ShowCurrentTutorialTipWithoutButton", time);
	}
	
	public void ShowCurrentTutorialTipWithoutButton(){
		ShowCurrentTutorialTip(false);
	}
	
	public void ShowCurrentTutorialTipWithButton(){
		ShowCurrentTutorialTip(true);
	}
	
	public void ShowCurrentTutorialTip(bool nextButtonFlag = true){
		if(currentTutorialIndex < tutorials.Length){
			
			tutorials[currentTutorialIndex].SetActive(true);			
			// The next button and the circles are placed on the tip's own position.
			next.gameObject.transform.position = tutorials[currentTutorialIndex].gameObject.transform.position;
			next.gameObject.SetActive(nextButtonFlag);
			// Substrings in the tip's name unlock matching controls: gearbox unlocks the tie rod,
			// gas the gas button.
			if(tutorials[currentTutorialIndex].name.Contains("gearbox")){
				GameMain.GetInstance().TierodButton.UIitemEnable = true;
			}
			if(tutorials[currentTutorialIndex].name.Contains("gas")){
				GameMain.GetInstance().gasButton.enabled = true;
			}
			// Map arrow and driving tips show no circles and start the game timer.
			if(tutorials[currentTutorialIndex].name.Contains("mapArrow") || tutorials[currentTutorialIndex].name.Contains("drive to the park")){
				circleParent.gameObject.SetActive(false);
				GameMain.GetInstance().countTime = true;
			}else{
				circleParent.position = tutorials[currentTutorialIndex].transform.position;
				circleParent.gameObject.SetActive(true);
			}
			backdropButton.gameObject.SetActive(nextButtonFlag);
		}else{
			EndTutorial();
		}
	}
	
	public void ShowParkingTip() {
		if(!showParkingTip){
			return;
		}
		Debug.Log ("ShowParkingTip");
		next.gameObject.SetActive(false);
		// The parking tip is the last element of tutorials; it is shown without changing the
		// index, once only since the flag is cleared.
		tutorials[tutorials.Length -1].SetActive(true);
		Invoke("InvokeHideCurrentTutorialTip", tipShowTime);
		showParkingTip = false;
	}
	
	
	public void OnOpenDoor(){
		// not for level1
		if(GameData.currentLevel == 2 || GameData.currentLevel == 3){
			HideCurrentTutorialTip(false);
			currentTutorialIndex++;
		}
	}
	
	public void OnCloseDoor(){
		// && binds before ||, so this means level 2 at index 3 or level 3 at index 4.
		if(GameData.currentLevel == 2 && currentTutorialIndex == 3
			|| currentTutorialIndex == 4 && GameData.currentLevel == 3){
			InvokeNextTutorialTipWithoutButton(0);
			
			// Checked after advancing: if the newly shown tip is the last one, it is hidden three
			// seconds later.
			if(currentTutorialIndex == tutorials.Length -1){
				Invoke("InvokeHideCurrentTutorialTip", 3);
			}
			
		}else{
			HideCurrentTutorialTip(false);
			currentTutorialIndex++;
		}
	}
		
	public void OnGasDown(){
		if(currentTutorialIndex < tutorials.Length && 
			(GameData.currentLevel == 1
			|| GameData.currentLevel == 2
			|| GameData.currentLevel == 3)){
			// On level 3, pressing gas on a map1 tip counts as zooming the mini map in.
			if(GameData.currentLevel == 3 
				&& tutorials[currentTutorialIndex].name.Contains("map1")){
				OnMiniMapZoomIn();
			}
			
			if(tutorials[currentTutorialIndex].name.Contains("gas") ||
				tutorials[currentTutorialIndex].name.Contains("drive to the park")){
				InvokeNextTutorialTipWithoutButton(1.0f);
			}
		}
	}
	
	public void OnBrakeDown(){
		if(currentTutorialIndex < tutorials.Length
			&& GameData.currentLevel == 1
			&& tutorials[currentTutorialIndex].name.Contains("break")){
			
			InvokeNextTutorialTipWithoutButton(1.0f);
		}
	}

	public void OnMiniMapZoomIn(){
		if(currentTutorialIndex < tutorials.Length){
			if(GameData.currentLevel == 1
				&& tutorials[currentTutorialIndex].name.Contains("map1")){			
				InvokeNextTutorialTipWithoutButton(2);
			}else if(GameData.currentLevel == 3 
					&& tutorials[currentTutorialIndex].name.Contains("map1")){
					// Advances and shows the next tip, then hides it at once, leaving the new
					// index with nothing visible.
					NextMessage();
					HideCurrentTutorialTip(false);	
				}	
		}		
	}
	
	public void OnMiniMapZoomOut(){
		if(currentTutorialIndex < tutorials.Length 
			&& GameData.currentLevel == 1 
			&& tutorials[currentTutorialIndex].name.Contains("mapClose")){
			InvokeNextTutorialTipWithoutButton(1.0f);
		}
	}
	
	public void OnGearBoxDown(){
		if(currentTutorialIndex < tutorials.Length 
			&& GameData.currentLevel == 1){
			// A gearbox tip other than gearbox2 locks the tie rod again; any gearbox tip advances
			// to the next tip.
			if(tutorials[currentTutorialIndex].name.Contains("gearbox")
				&& !tutorials[currentTutorialIndex].name.Contains("gearbox2")){
				GameMain.GetInstance().TierodButton.UIitemEnable = false;
			}
			
			if(tutorials[currentTutorialIndex].name.Contains("gearbox")){
				InvokeNextTutorialTipWithoutButton(0);
			}
			
			// If the gearbox press reached the last tip, it is hidden after three seconds.
			if(currentTutorialIndex == tutorials.Length -1){
				Invoke("InvokeHideCurrentTutorialTip", 3);
			}
		}
	}
	
	public void OnSteerWheel(){
		if(currentTutorialIndex < tutorials.Length 
			&& GameData.currentLevel == 1
			&& tutorials[currentTutorialIndex].name.Contains("SteeringWheel")){
			InvokeNextTutorialTipWithoutButton(1.0f);
		}
	}
}
