/*
 * Settings screen for sound effects and background music. Button handlers are attached in OnEnable
 * and removed in OnDisable, so repeated activation does not stack them. Each toggle flips a
 * GameData flag, updates an indicator that is shown when the setting is off, applies music state
 * to the main camera's audio, and saves 1 or 0 in PlayerPrefs. Escape returns to the start screen.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour {

	public tk2dSprite sound;
	
	public tk2dUIItem b_sound;
	
	public tk2dSprite Bgm;
	
	public tk2dUIItem b_bgm;

	public tk2dUIItem b_Goback;

	void OnEnable()
	{
		b_sound.OnClick += SetSoundState;
		b_bgm.OnClick += SetBGMState;
	}
	
	void OnDisable()
	{
		b_sound.OnClick -= SetSoundState;
		b_bgm.OnClick -= SetBGMState;
	}

	// Use this for initialization
	void Start () {
		SetPointer (true);
		SetPointer (false);
		// The music volume is reset to full every time this screen starts, then applied together
		// with the mute flag.
		GameData.bgmValue = 1f;
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameData.LoadStartSurface();
		}
	}

	void OnGUI(){
		
	
	}

	void SetPointer(bool isSound){
		if (isSound) {
			// The indicator is active when sound is off.
			sound.gameObject.SetActive(!GameData.isOnSound);
		} else {
			Bgm.gameObject.SetActive(!GameData.isOnBgm);
				
			Camera.main.audio.mute = !GameData.isOnBgm;
			Camera.main.audio.volume = GameData.bgmValue;
		}
	}

	/// <summary>
	/// Only on or off is stored, as 1 or 0, not the volume.
	/// </summary>
	void SaveBgmSetting()
	{
		if (GameData.isOnBgm)
		{
			PlayerPrefs.SetFloat("BgmValue", 1);
		}
		else
		{
			PlayerPrefs.SetFloat("BgmValue", 0);
		}
	}

	void SaveSoundSetting()
	{
		if (GameData.isOnSound)
		{
			PlayerPrefs.SetFloat("SoundValue", 1);
		}
		else
		{
			PlayerPrefs.SetFloat("SoundValue", 0);
		}
	}

	void SetSoundState()
	{
		GameData.SetSound(!GameData.isOnSound);
		SetPointer (true);
		SaveSoundSetting();
	}
	
	void SetBGMState()
	{
		// Muting is applied at once, before the indicator is refreshed and the choice is saved.
		GameData.isOnBgm = !GameData.isOnBgm;
		Camera.main.audio.mute = !GameData.isOnBgm;
		SetPointer (false);
		SaveBgmSetting();
	}
}
