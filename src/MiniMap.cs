/*
 * Keeps a radar-style map in step with the 3D world: each frame the player marker, the task
 * markers and the school-bus marker are placed from their world XZ offset to a center transform,
 * divided by mapscale. Stops wait in finishTargets, sorted by finishIndex, and Update moves the
 * first into taskList whenever no task is active; when both lists are empty the win menu is shown.
 * In small mode the map follows and turns with the police car. The button tweens it with HOTween
 * into a larger, north-up view that can be dragged. inZooming is set by ZoomIn and ZoomOut and
 * cleared only by EndZoom, which pauses the small-mode follow code during a transition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Holoville.HOTween;

public class MiniMap : MonoBehaviour
{
	public tk2dButton mapCloseButton;
	public tk2dButton mapMoveButton;

	/// <summary>
	/// World units per map unit, used as a divisor here and in RadarPoint: a 50-unit offset with
	/// mapscale 10 puts a marker 5 units from the center.
	/// </summary>
	public float mapscale = 1f;
	public float mapRange = 0.62f;
	public Transform mapcenter;
	public Transform policeCar;
	public Transform policeStation;
	public Transform player;
	public Transform npcPlayer;
	public Transform map;
	public Transform mapParent;
	public GameObject othersptite;
	public GameObject schoolBusSptite;
	/// <summary>
	/// Null until SetNpcSchoolBus runs, so Update checks it before placing the bus marker.
	/// </summary>
	public RadarPoint schoolBus = null;
	
	public List<RadarPoint> otherPlayers = new List<RadarPoint>();

	/// <summary>
	/// Gates all marker placement and small-mode following in Update.
	/// </summary>
	private bool isCanUse;
	
	private Vector3 savePostion;
	private Vector3 makePositon;
	#region Zoom
	public bool inSmallMode = true;
	public float zoomTime = 1.0f;
	/// <summary>
	/// Its z is also the depth this transform returns to in small mode, both in Update and in
	/// ZoomOut.
	/// </summary>
	public Vector3 zoomInTargetPosition;
	public Vector3 zoomInInitTargetPosition;
	public Vector3 zoomInTargetScale;
	
	public Transform mapMask;
	public Vector3 mapMaskZoomInScale;
	public Vector3 mapMaskNormalScale;
	public tk2dSprite closeSprite;

	#endregion

	#region Move
	public bool inMoveing = false;
	/// <summary>
	/// Used as min (x) and max (y) when clamping the dragged map position; verticalLimit works the
	/// same way.
	/// </summary>
	public Vector2 horizontalLimit;
	public Vector2 verticalLimit;
	public Vector3 targetMapPosition;
	public Vector3 currentPosition;
	public Vector3 prePosition;
	
	public Camera UICamera;
	#endregion

	void Start()
	{
		mapcenter = GameObject.Find("MapCenter").transform;
		this.isCanUse = mapcenter != null;

		mapCloseButton.ButtonPressedEvent += OnToogleMapViewMode;
		mapMoveButton.ButtonDownEvent += OnMoveButtonDown;
		mapMoveButton.ButtonUpEvent += OnMoveButtonUp;
	}

	public List<StopStage> taskList = new List<StopStage>();
	public List<StopStage> finishTargets = new List<StopStage>();
	/// <summary>
	/// Whatever position index gives, the Sort below reorders the whole list by ascending
	/// finishIndex, so finishIndex decides which stop becomes the next task; the target stays
	/// hidden at scale zero until Update promotes it.
	/// </summary>
	public void AddFinishTarget(StopStage otherTarget, int index = 0)
	{
		if (finishTargets.Count > index) {
			finishTargets.Insert(index, otherTarget);
		} else {
			finishTargets.Add(otherTarget);
		}
		finishTargets.Sort( 
		                   delegate(StopStage a, StopStage b) {
								return a.finishIndex - b.finishIndex;
							});

		otherTarget.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// RemoveTask also drops its map marker and disables the StopStage component.
	/// </summary>
	public void removeFinishTarget(StopStage otherTarget)
	{
		finishTargets.Remove(otherTarget);
		RemoveTask(otherTarget);
	}

	/// <summary>
	/// Builds a flashing marker from a clone of othersptite parented under map, so it moves, scales
	/// and rotates with the map; if the stop's passengers are not yet on its area and it has an NPC
	/// car, that car starts parking.
	/// </summary>
	public void AddTask(StopStage otherTarget)
	{

		RadarPoint newPoint = new RadarPoint();
		newPoint.target = otherTarget.gameObject;

		taskList.Add(otherTarget);
		tk2dSprite tempSprite = ((GameObject) Instantiate(othersptite)).GetComponent<tk2dSprite>();
		tempSprite.gameObject.AddComponent<FlashControl>().sprite = tempSprite;
		newPoint.raderPointSprite = tempSprite;
		newPoint.radarPoint = tempSprite.transform;
		tempSprite.transform.parent = map;
		newPoint.nomralSpriteName = "mapplayer";
		newPoint.ousideSpriteName = "mapplayerpoint";
		tempSprite.transform.localScale = Vector3.one;
		otherPlayers.Add(newPoint);

		if(!otherTarget.isGetOnArea && otherTarget.currentNpcCar != null)
			otherTarget.currentNpcCar.StartParkingNpc();
	}

	/// <summary>
	/// Only the first marker whose target is this stop is handled; it stops flashing and turns
	/// green while keeping its alpha, and the loop breaks because Remove shifts later indices. The
	/// marker object itself stays under map.
	/// </summary>
	public void RemoveTask(StopStage otherTarget)
	{
		taskList.Remove(otherTarget);

		for (int i = 0; i < otherPlayers.Count; ++i)
		{
			if (otherPlayers[i].target == otherTarget.gameObject)
			{
				otherPlayers[i].raderPointSprite.gameObject.GetComponent<FlashControl>().StopFlash();
				Color newColor = Color.green; newColor.a = otherPlayers[i].raderPointSprite.color.a;
				otherPlayers[i].raderPointSprite.color = newColor;
				otherPlayers.Remove(otherPlayers[i]);
				break;
			}
		}

		otherTarget.enabled = false;
	}

	/// <summary>
	/// Reuses the single scene sprite rather than cloning, so a second call replaces schoolBus and
	/// moves the same sprite.
	/// </summary>
	public void SetNpcSchoolBus(GameObject target)
	{
		RadarPoint newPoint = new RadarPoint();
		newPoint.target = target;
		schoolBusSptite.SetActive(true);
		tk2dSprite tempSprite = schoolBusSptite.GetComponent<tk2dSprite>();
		newPoint.raderPointSprite = tempSprite;
		newPoint.radarPoint = tempSprite.transform;
		tempSprite.transform.parent = map;
		newPoint.nomralSpriteName = "mapplayer";
		newPoint.ousideSpriteName = "mapplayerpoint";
		tempSprite.transform.localScale = Vector3.one;
		schoolBus = newPoint;
	}

	void Update()
	{
		// One task at a time: AddTask puts the promoted stop into taskList, so later frames take
		// the first branch until it is removed. ShowWinMenu is called on every frame that both
		// lists stay empty.
		if (taskList.Count > 0)
		{
		} 
		else if (finishTargets.Count > 0)
		{
			finishTargets[0].transform.localScale = Vector3.one;
			AddTask(finishTargets[0]);
		}
		else
		{
			GameMain.GetInstance().ShowWinMenu();
		}


		if (isCanUse)
		{
			// XZ world plane maps to map XY: an offset of (30, 0, -20) with mapscale 10 gives a
			// marker at (3, -2) at depth -0.15.
			savePostion = policeCar.position - mapcenter.position;
			savePostion.x = savePostion.x / mapscale;
			savePostion.y = savePostion.z / mapscale;
			
			makePositon = savePostion;
			makePositon.z = -0.15f;
			player.localPosition = makePositon;
			
			// Negative yaw, while mapParent below turns by positive yaw, so in small mode the two
			// rotations cancel and the player marker faces a fixed direction on screen.
			player.localEulerAngles = new Vector3(0, 0, -policeCar.rotation.eulerAngles.y);
			
			for (int i = 0; i < otherPlayers.Count; ++i)
			{
				otherPlayers[i].UpdateMapPosition(mapParent, mapcenter, mapscale, this.mapRange);
			}

			policeStation.rotation = Quaternion.identity;
			if (schoolBus != null && schoolBus.target != null) schoolBus.UpdateMapPosition(mapParent, mapcenter, mapscale, this.mapRange);
			schoolBusSptite.transform.rotation = Quaternion.identity;

			if (this.inSmallMode && !this.inZooming)
			{
				// Moving the map by the negated player position keeps the player at the center;
				// each Lerp uses rate times deltaTime as its factor, so the map eases toward the
				// target rather than snapping.
				map.transform.localPosition = Vector3.Lerp(map.transform.localPosition, new Vector3(-this.player.localPosition.x, -this.player.localPosition.y, this.map.localPosition.z), 1f * Time.deltaTime);
				mapParent.transform.rotation = Quaternion.Lerp(mapParent.transform.rotation, Quaternion.Euler(0, 0, policeCar.rotation.eulerAngles.y), 3f * Time.deltaTime);
				map.transform.localScale = Vector3.Lerp(map.transform.localScale, Vector3.one, 2f * Time.deltaTime);
				
				
				// Brings this transform back to x and y zero at the zoom depth, with speed scaled
				// by the zoom target's distance; the close button stays hidden in small mode.
				transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.forward * this.zoomInTargetPosition.z, zoomInTargetPosition.magnitude * Time.deltaTime);
				mapMask.localScale = Vector3.Lerp(mapMask.localScale, mapMaskNormalScale, 20.45f * Time.deltaTime);
				mapCloseButton.transform.localScale = Vector3.zero;
			}
		}

		// Drag: the pointer's world-space movement since the last frame is added to the map
		// position and each axis is clamped. With prePosition.x 1.0 and the pointer at 1.2, the
		// map moves +0.2 before clamping.
		if (this.inMoveing) {
			this.inMoveing = true;
			this.targetMapPosition = this.map.position;
			currentPosition = UICamera.ScreenToWorldPoint(Input.mousePosition);

			this.targetMapPosition.x += (currentPosition.x - this.prePosition.x);
			this.targetMapPosition.x = Mathf.Clamp(this.targetMapPosition.x, this.horizontalLimit.x, this.horizontalLimit.y);
			this.targetMapPosition.y += (currentPosition.y - this.prePosition.y);
			this.targetMapPosition.y = Mathf.Clamp(this.targetMapPosition.y, this.verticalLimit.x, this.verticalLimit.y);
			this.map.transform.position = this.targetMapPosition;
			this.prePosition = currentPosition;
			this.targetMapPosition = this.map.transform.localPosition;
		}
	}

	public bool inZooming = false;
	/// <summary>
	/// Tutorial hooks run only on the levels tested here, after the zoom has started.
	/// </summary>
	public void OnToogleMapViewMode(tk2dButton evt)
	{
		if (this.inSmallMode)
		{
				this.ZoomIn();
			
				
				if(GameData.currentLevel == 1 || GameData.currentLevel == 3)
					GameMain.GetInstance().tutorial.OnMiniMapZoomIn();
		}
		else 
		{
				this.ZoomOut();

			if (GameData.currentLevel == 1)
				GameMain.GetInstance().tutorial.OnMiniMapZoomOut();
		}
	}

	/// <summary>
	/// In small mode a press only opens the large view; in the large view it starts a drag, seeding
	/// prePosition so the first frame's delta is zero.
	/// </summary>
	public void OnMoveButtonDown(tk2dButton evt)
	{
		Debug.Log("OnMoveButtonDown");
			
		if (this.inSmallMode)
		{
			this.OnToogleMapViewMode(evt);
		}
		else
		{
			this.inMoveing = true;
			currentPosition = UICamera.ScreenToWorldPoint(Input.mousePosition); 
			this.prePosition = currentPosition;
		}
	}
	
	public void OnMoveButtonUp(tk2dButton evt)
	{
		Debug.Log("OnMoveButtonUp");

		this.inMoveing = false;
	}	
	
	/// <summary>
	/// Each Kill before To stops an unfinished tween from an earlier toggle competing for the same
	/// property. Only the mask tween calls EndZoom, and every tween here lasts zoomTime, so its
	/// completion marks the end of the whole zoom.
	/// </summary>
	public void ZoomIn()
	{
		this.inSmallMode = false;
		this.inZooming = true;
		
		HOTween.Kill(this.map);
		targetMapPosition = this.zoomInInitTargetPosition;
		// Scale 2.3 enlarges the map, and the rotation tween below makes it north-up.
		HOTween.To(this.map, this.zoomTime, new TweenParms().Prop("localPosition", this.targetMapPosition).Prop("localScale",Vector3.one * 2.3f));
		HOTween.Kill(this.mapParent);
		HOTween.To(this.mapParent, this.zoomTime, new TweenParms().Prop("rotation", Quaternion.Euler(0, 0, 0)));
		HOTween.Kill(this.transform);
		HOTween.To(this.transform, this.zoomTime, new TweenParms().Prop("localPosition", zoomInTargetPosition));
		HOTween.Kill(this.mapMask);
		HOTween.To(this.mapMask, this.zoomTime, new TweenParms().Prop("localScale", this.mapMaskZoomInScale).OnComplete(EndZoom));
	}
	
	/// <summary>
	/// Targets match the small-mode follow targets in Update, so following picks up smoothly after
	/// EndZoom; the player position is read once, at call time.
	/// </summary>
	public void ZoomOut()
	{
		this.inZooming = true;
		this.inSmallMode = true;
		
		HOTween.Kill(this.map);
		HOTween.To(this.map, this.zoomTime, new TweenParms().Prop("localPosition",  new Vector3(-this.player.localPosition.x, -this.player.localPosition.y, this.map.localPosition.z)).Prop("localScale", Vector3.one));
		HOTween.Kill(this.mapParent);
		HOTween.To(this.mapParent, this.zoomTime, new TweenParms().Prop("rotation", Quaternion.Euler(0, 0, policeCar.rotation.eulerAngles.y)));
		HOTween.Kill(this.transform);
		HOTween.To(this.transform, this.zoomTime, new TweenParms().Prop("localPosition", Vector3.forward * zoomInTargetPosition.z));
		HOTween.Kill(this.mapMask);
		HOTween.To(this.mapMask, this.zoomTime, new TweenParms().Prop("localScale", this.mapMaskNormalScale).OnComplete(EndZoom));
		mapCloseButton.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Clearing inZooming lets Update resume following in small mode; in the large view the close
	/// button grows to full size over a third of zoomTime, 0.33 s when zoomTime is 1.
	/// </summary>
	public void EndZoom()
	{
		this.inZooming = false;
		if(this.inSmallMode)
		{
		}
		else
		{
			HOTween.Kill(mapCloseButton.transform);
			HOTween.To(mapCloseButton.transform, this.zoomTime / 3f, new TweenParms().Prop("localScale", Vector3.one));
		}
		
	}
}
