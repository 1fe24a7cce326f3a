/*
 * Links a world object to its marker on the map. UpdateMapPosition puts the target's XZ offset
 * from the center, divided by mapscale, into the marker's local XY at depth -0.1, and turns the
 * marker by the negated yaw.
 */
using System;
using UnityEngine;

[Serializable]
public class RadarPoint
{
	public GameObject target;
	public Transform radarPoint;
	public tk2dSprite raderPointSprite;
	private Vector3 savePostion;
	public string nomralSpriteName = "mapplayer";
	public string ousideSpriteName = "mapplayerpoint";

	public void UpdateMapPosition(Transform mapParent, Transform mapcenter, float mapscale, float mapRange = 1)
	{
		savePostion = target.transform.position - mapcenter.position;
		savePostion.x = savePostion.x / mapscale;
		// World Z becomes map Y, matching the player conversion in MiniMap.Update.
		savePostion.y = savePostion.z / mapscale;
		savePostion.z = -0.1f;
		radarPoint.localPosition = savePostion;
		radarPoint.localEulerAngles = new Vector3(0, 0, -target.transform.rotation.eulerAngles.y);
	}
}
