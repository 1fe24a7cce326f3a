/*
 * Loads "Level" plus currentLevel on top of this scene. If a loading widget exists, it receives
 * the operation and LoadLevel mode, so its bar fills the second half.
 */
using UnityEngine;

public class LightMappingSceneControl : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(LoadingWidgetControl.Instance!= null)
		{
			LoadingWidgetControl.Instance.ao = Application.LoadLevelAdditiveAsync("Level"+GameData.currentLevel.ToString());
			LoadingWidgetControl.currentType = LoadingWidgetControl.LoadType.LoadLevel;
		}
		else
			Application.LoadLevelAdditiveAsync("Level"+GameData.currentLevel.ToString());
	}
}
