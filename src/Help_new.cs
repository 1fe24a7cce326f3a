/*
 * Drags a help panel and its scroll bar vertically with the primary mouse button. A press left of
 * leftPosition drags the bar (state1 0); anywhere else drags the content (state1 1). Each held
 * frame converts the drag distance between the two through scrollScale. Content y is clamped to
 * verticalLimit, and bar y to verticalLimit.x - 0.6 through verticalLimit.x + 0.1.
 */
using UnityEngine;

public class Help_new: MonoBehaviour {
	
	public tk2dUIItem b_Goback;
	public tk2dUIItem scrollButton;
	private float touchBeginY;
	private bool isPressing;
	private float x;
	private float y;
	private float z;	
	private float barX;
	private float barY;
	private float barZ;
	public Vector3 currentPosition;
	public float scrollScale=-0.7f;
	public float leftPosition=-1.1f;
	private Transform _transform;
	public GameObject shuGang;
	private Transform barTransform;
	public Vector2 verticalLimit;
	public Vector3 targetPosition;	
	public int state1;

	void OnEnable ()
	{
		b_Goback.OnClick += GameData.LoadStartSurface;
	}

	void Start () 
	{
		isPressing=false;
		touchBeginY=0;
		_transform = gameObject.transform;
		x=_transform.position.x;
		y=_transform.position.y;
		z=_transform.position.z;
		targetPosition = _transform.position;
		barTransform = shuGang.transform;
		barX=barTransform.position.x;
		barY=barTransform.position.y;
		barZ=barTransform.position.z;
	}

	void Update () 
	{
		// isPressing makes a press register only once until the button is released.
		if (Input.GetMouseButtonDown(0)&& isPressing==false)
		{
			currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			touchBeginY = currentPosition.y;
			if(currentPosition.x<leftPosition){
				state1=0;
			}else{
				state1=1;
			}

			// Both start positions are re-read on each press, so a drag continues from where the
			// last one left the panel.
			y=_transform.position.y;
			barY=barTransform.position.y;
			isPressing=true;
		}
		if (Input.GetMouseButtonUp(0))
		{			
			isPressing = false;
		}

		if (Input.GetMouseButton(0)&&isPressing==true)
		{
			currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float dragDistance = touchBeginY - currentPosition.y;
			if(state1==1){

				// Content drag example: start y 0, pointer moves down 1, so dragDistance is 1 and
				// content y becomes -1 before clamping. The bar offset is 1 * -0.7, so the bar
				// moves up by 0.7.
				targetPosition.y = y - dragDistance;
				targetPosition.y = Mathf.Clamp(targetPosition.y, verticalLimit.x, verticalLimit.y); 
				_transform.position = targetPosition;
				 dragDistance = dragDistance*scrollScale;
				barTransform.position = new Vector3(barX, Mathf.Clamp(barY - dragDistance, -0.6f+verticalLimit.x, 0.1f+verticalLimit.x), barZ);
			}else if(state1==0){

				// Bar drag example: dragDistance 0.7 with scrollScale -0.7 moves the content up by
				// 1 and the bar down by 0.7.
				targetPosition.y = y - dragDistance/scrollScale;
				targetPosition.y = Mathf.Clamp(targetPosition.y, verticalLimit.x, verticalLimit.y); 
				_transform.position = targetPosition;
				barTransform.position = new Vector3(barX, Mathf.Clamp(barY - dragDistance, -0.6f+verticalLimit.x, 0.1f+verticalLimit.x), barZ);
			}
			
			
		}

	}

}
