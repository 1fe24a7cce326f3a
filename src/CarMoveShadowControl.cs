/*
 * Keeps a shadow projector beside a target without taking on its rotation. Start records the
 * starting local offset and detaches, and Update re-adds that offset in world space and widens the
 * projector as the target rolls.
 */
using UnityEngine;

public class CarMoveShadowControl : MonoBehaviour {
	
	public GameObject target;
	public Vector3 targetLocalPosition;
	public Vector2 rotationLimitLength;
	
	public Projector shadowProjector;
	
	// Use this for initialization
	void Start () {
		targetLocalPosition = transform.localPosition;
		transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = target.transform.position + targetLocalPosition;
		shadowProjector.aspectRatio = rotationLimitLength.x + Mathf.Abs(Mathf.Cos(target.transform.eulerAngles.z * Mathf.Deg2Rad) * rotationLimitLength.y);
	}
}
