/*
 * Blinks a sprite by toggling its renderer every FlashInterval seconds while flashing is on and
 * the game is not paused. stateLeftTime accumulates the elapsed time, and StopFlash leaves the
 * sprite visible.
 */
using UnityEngine;

public class FlashControl : MonoBehaviour {
	
	public tk2dSprite sprite;
	
	public bool inflash;
	
	public float stateLeftTime = 5.0f;
	public float FlashInterval = 0.5f;
	
	// Use this for initialization
	void Start () {
		
		StartFlash();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (inflash && !GameData.isStop) 
		{
			// With an interval of 0.5, the sprite toggles about twice a second.
			stateLeftTime += Time.deltaTime;
			if (stateLeftTime > FlashInterval) 
			{
				stateLeftTime = 0.0f;
				sprite.renderer.enabled = !sprite.renderer.enabled;
			}
		}
	}
	
	public void StartFlash() 
	{
		inflash = true;
		stateLeftTime = 0;
	}
	
	public void StopFlash() 
	{
		inflash = false;
		stateLeftTime = 0;
		sprite.renderer.enabled = true;
	}
}
