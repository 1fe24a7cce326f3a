using UnityEngine;

public class RenameControl : MonoBehaviour {
	
	public string targetName = string.Empty;
	
	// Use this for initialization
	void Start () {
		// Renames once at start; later changes to targetName are not applied.
		gameObject.name = targetName;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
