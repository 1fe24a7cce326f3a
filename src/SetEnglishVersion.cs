using UnityEngine;

/// <summary>
/// Empty component; attaching it changes nothing at runtime.
/// </summary>
public class SetEnglishVersion : MonoBehaviour {

	tk2dSprite sprite;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
