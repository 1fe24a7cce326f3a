using UnityEngine;

/// <summary>
/// Drag-to-scroll help page with a scroll bar; a touch left of leftPosition drags the bar,
/// otherwise the content.
/// </summary>
public class Help_new: MonoBehaviour {
	
	public tk2dUIItem b_Goback;
	public tk2dUIItem scrollButton;
	private float touchChangX;
	private bool flag;
	private float x;
	private float y;
	private float z;	
	private float x1;
	private float y1;
	private float z1;
	public Vector3 currentPosition;
	public float scrollScale=-0.7f;
	public float leftPosition=-1.1f;
	private Transform _transform;
	public GameObject shuGang;
	private Transform tr;
	public Vector2 verticalLimit;
	public Vector3 targetPosition;	
	public int state1;

	void OnEnable ()
	{
		b_Goback.OnClick += GameData.LoadStartSurface;
	}

	void Start () 
	{
		flag=false;
		touchChangX=0;
		_transform = gameObject.transform;
		x=_transform.position.x;
		y=_transform.position.y;
		z=_transform.position.z;
		targetPosition = _transform.position;
		tr = shuGang.transform;
		x1=tr.position.x;
		y1=tr.position.y;
		z1=tr.position.z;
	}

	void Update () 
	{
		// The y values are captured once per press, so each drag offset is measured from where the
		// press began.
		if (Input.GetMouseButtonDown(0)&& flag==false)
		{
			currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			touchChangX = currentPosition.y;
			if(currentPosition.x<leftPosition){
				state1=0;
			}else{
				state1=1;
			}

			y=_transform.position.y;
			y1=tr.position.y;
			flag=true;
		}
		if (Input.GetMouseButtonUp(0))
		{			
			flag = false;
		}

		if (Input.GetMouseButton(0)&&flag==true)
		{
			currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float pos = touchChangX - currentPosition.y;
			if(state1==1){

				targetPosition.y = y - pos;
				targetPosition.y = Mathf.Clamp(targetPosition.y, verticalLimit.x, verticalLimit.y); 
				_transform.position = targetPosition;
				 // With scrollScale -0.7, dragging content up 1 unit moves the bar down 0.7.
				 pos = pos*scrollScale;
				// The bar is held within 0.7 units starting 0.6 below verticalLimit.x.
				tr.position = new Vector3(x1, Mathf.Clamp(y1 - pos, -0.6f+verticalLimit.x, 0.1f+verticalLimit.x), z1);
			}else if(state1==0){

				// Dividing by the negative scale moves the content opposite the bar and faster,
				// 1/0.7 times the drag.
				targetPosition.y = y - pos/scrollScale;
				targetPosition.y = Mathf.Clamp(targetPosition.y, verticalLimit.x, verticalLimit.y); 
				_transform.position = targetPosition;
				 pos = pos/1;
				tr.position = new Vector3(x1, Mathf.Clamp(y1 - pos, -0.6f+verticalLimit.x, 0.1f+verticalLimit.x), z1);
			}
			
			
		}

	}

}
