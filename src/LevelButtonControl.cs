/*
 * Configures one level-select button. The level number is parsed from the button's name and its
 * digits are drawn as sprites. The saved grade then sets the lit stars and whether the button is
 * locked. Unlocked buttons call LoadLevel, which stores the level and opens the loading screen.
 * Debug builds read a separate key and unlock every level; levels above GameData.lockLevel are
 * locked last, overriding both.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class LevelButtonControl : MonoBehaviour {

	public tk2dUIItem 		button ;
	
	public tk2dSprite		lockLevel;
	
	public tk2dSprite		one;
	
	public tk2dSprite 		ten;
	
	public tk2dSprite		star1;
	
	public tk2dSprite		star2;
	
	public tk2dSprite		star3;
	
	public tk2dSprite[]	goItems;
	
	private int level = -1;
	
	private int grade = -1;
	
	
	void Start()
	{
		GoAction();
	}
	
	void OnEnable ()
	{
		// Everything after the first seven characters of the name must be an integer, or
		// Convert.ToInt32 throws.
		level = Convert.ToInt32(button.name.Substring(7));
		// Example: level 12 shows "Num2" here and "Num1" as the tens digit. Below 10, the tens
		// sprite is left as it is.
		one.SetSprite("Num"+(level%10).ToString());
				
		if(level>=10)
		{
			ten.SetSprite("Num"+(level/10).ToString());
		}
		
		
		if(GameData.isDebugVersioin)
		{
			grade = PlayerPrefs.GetInt("DebugLevel"+(level).ToString(),-1);
		}
		else
		{
			grade = PlayerPrefs.GetInt("Level"+(level).ToString(),-1);
		}
		
		// -1 means no saved result, and 0 to 3 is the number of lit stars. Any other value matches
		// no case, leaving the sprites and button untouched.
		switch(grade)
		{
			case -1:
				star1.spriteId = star1.GetSpriteIdByName("DarkStar");
				star2.spriteId = star2.GetSpriteIdByName("DarkStar");
				star3.spriteId = star3.GetSpriteIdByName("DarkStar");
				// Level 1 is always open. Other levels open only when the previous level's
				// non-debug grade is above 0, so a saved 0 on level 4 keeps level 5 locked.
				if(level==1 || PlayerPrefs.GetInt("Level"+(level-1).ToString(),-1)>0)
				{
					lockLevel.gameObject.transform.localScale = Vector3.zero;
					foreach(tk2dSprite item in goItems)
					{
						item.gameObject.transform.localScale = Vector3.one;
					}
					button.OnClick += LoadLevel;
   					button.enabled = true;
				}
				else
				{
					lockLevel.gameObject.transform.localScale = Vector3.one;
					foreach(tk2dSprite item in goItems)
					{
						item.gameObject.transform.localScale = Vector3.zero;
					}
					button.enabled = false;
				}
   				break;
			case 0:
				lockLevel.gameObject.transform.localScale = Vector3.zero;
				foreach(tk2dSprite item in goItems)
				{
					item.gameObject.transform.localScale = Vector3.one;
				}
				star1.spriteId = star1.GetSpriteIdByName("DarkStar");
				star2.spriteId = star2.GetSpriteIdByName("DarkStar");
				star3.spriteId = star3.GetSpriteIdByName("DarkStar");
				button.OnClick += LoadLevel;
				break;
			case 1:
				lockLevel.gameObject.transform.localScale = Vector3.zero;
				foreach(tk2dSprite item in goItems)
				{
					item.gameObject.transform.localScale = Vector3.one;
				}
				star1.spriteId = star1.GetSpriteIdByName("LightStar");
				star2.spriteId = star2.GetSpriteIdByName("DarkStar");
				star3.spriteId = star3.GetSpriteIdByName("DarkStar");
				button.OnClick += LoadLevel;
   				break;
			case 2:
				lockLevel.gameObject.transform.localScale = Vector3.zero;
				foreach(tk2dSprite item in goItems)
				{
					item.gameObject.transform.localScale = Vector3.one;
				}
				star1.spriteId = star1.GetSpriteIdByName("LightStar");
				star2.spriteId = star2.GetSpriteIdByName("LightStar");
				star3.spriteId = star3.GetSpriteIdByName("DarkStar");
				button.OnClick += LoadLevel;
   				break;
			case 3:
				lockLevel.gameObject.transform.localScale = Vector3.zero;
				foreach(tk2dSprite item in goItems)
				{
					item.gameObject.transform.localScale = Vector3.one;
				}
				star1.spriteId = star1.GetSpriteIdByName("LightStar");
				star2.spriteId = star2.GetSpriteIdByName("LightStar");
				star3.spriteId = star3.GetSpriteIdByName("LightStar");
				button.OnClick += LoadLevel;
   				break;
		}
		// Removing before adding leaves LoadLevel subscribed exactly once, even when a case above
		// already added it.
		if(GameData.isDebugVersioin)
		{
			one.renderer.enabled = true;
			if(ten!=null)
			{
				ten.renderer.enabled = true;
			}
			lockLevel.gameObject.transform.localScale = Vector3.zero;
			foreach(tk2dSprite item in goItems)
			{
				item.gameObject.transform.localScale = Vector3.one;
			}
			button.OnClick -= LoadLevel;
			button.OnClick += LoadLevel;
			button.enabled = true;
		}
		// Runs last, so it locks the button even when the grade or debug mode unlocked it.
		if(level > GameData.lockLevel)
		{
			lockLevel.gameObject.transform.localScale = Vector3.one;
			foreach(tk2dSprite item in goItems)
			{
				item.gameObject.transform.localScale = Vector3.zero;
			}
			
			button.enabled = false;
		}
	}
	
	void OnDisable()
	{
		button.OnClick -= LoadLevel;
	}

	void LoadLevel()
	{
		GameData.currentLevel = level;

		GameData.LoadLoading();
	}

	void GoAction()
	{
		// The pulse starts only if the first item was left visible, which happens when the level
		// is unlocked. Loops(-1) repeats forever, swinging between the current scale and 1.1.
		if(goItems[0].gameObject.transform.localScale.x!=0)
		{
			HOTween.To( goItems[0].gameObject.transform,0.5f,new TweenParms().Prop("localScale",Vector3.one*1.1f).Loops(-1,LoopType.Yoyo) );
		}

		// Each incremental loop adds another 180 degrees, so the second item spins without end at
		// a constant rate. goItems needs at least two entries.
		HOTween.To( goItems[1].gameObject.transform,1.0f,new TweenParms().Prop("localRotation",new Vector3(0,0,180)).Loops(-1,LoopType.Incremental).Ease(EaseType.Linear) );

	}
}
