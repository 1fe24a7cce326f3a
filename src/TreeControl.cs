using UnityEngine;

public class TreeControl : MonoBehaviour {
	
	/// <summary>
	/// The tree shadow.
	/// </summary>
	public GameObject treeShadow;
	/// <summary>
	/// The target rotation.
	/// </summary>
	public Vector3 targetRotation;
	
	// Use this for initialization
	void Start () {
		if (treeShadow != null) {
			// Applied once at start; targetRotation holds Euler angles in degrees.
			treeShadow.transform.rotation = Quaternion.Euler(targetRotation);
		}
	}
}
