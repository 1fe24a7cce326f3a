using UnityEngine;

public class ObjectPainter : MonoBehaviour {
	
	public Transform groupParent;
	
	/// <summary>
	/// The normal rotation.
	/// </summary>
	public bool normalRotation;
	/// <summary>
	/// The axial Z rotation.
	/// </summary>
	public float zAxialRotation;
	/// <summary>
	/// Indicates if set target position Y.
	/// </summary>
	public bool setTargetPositionY;
	/// <summary>
	/// The target position Y.
	/// </summary>
	public float targetPositionY;
	/// <summary>
	/// The adjust height value.
	/// </summary>
	public float adjustHeightValue;
	
	/// <summary>
	/// The random rotation.
	/// </summary>
	public bool randomRotation;
	
	/// <summary>
	/// The random scale.
	/// </summary>
	public bool randomScale;
	/// <summary>
	/// The scale limit.
	/// </summary>
	public Vector2 scaleLimit = Vector2.one;
	
	/// <summary>
	/// The axial align.
	/// </summary>
	public bool axialAlign;
	/// <summary>
	/// The axial align value.
	/// </summary>
	public Vector3 axialAlignValue;
	
	public GameObject targetPrefab;
	
	public bool detection2D;
	
	public int paintLayer;
	
	/// <summary>
	/// Renames the group so its name carries the child count, then destroys this painter object at
	/// once.
	/// </summary>
	public void EndPaintObject(){
		if (groupParent != null) {
			groupParent.gameObject.name = GetCountChildName(groupParent.gameObject);
		}
		DestroyImmediate(gameObject);
	}
	
	/// <summary>
	/// Replaces whatever follows the last colon with the child count. For example, "Trees: 3" with
	/// 5 children becomes "Trees: 5", and "Trees" becomes "Trees: 5".
	/// </summary>
	public static string GetCountChildName(GameObject targetGameObject){
		string rowName = targetGameObject.name;
		
		// The test is > 0, so a colon at index 0 counts as no suffix and the count is appended.
		if (rowName.LastIndexOf(":") > 0) {
			rowName = rowName.Substring(0 , rowName.LastIndexOf(":")) + ": " + targetGameObject.transform.childCount;
			
		} else {
			rowName = rowName + ": " + targetGameObject.transform.childCount;
		}
		
		return rowName;
	}
	
}
