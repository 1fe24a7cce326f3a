/*
 * Drives a gas pedal button from a tk2d touch zone. Its down and up events switch a touch flag.
 * While the pedal is held, each frame gives the wfr and wfl wheels full motor torque, forward or
 * reverse depending on GameMain's TierodButton, and tilts the pedal toward 5 degrees. Release
 * zeroes both torques and dims the sprite back to 60% alpha. The pedal then either snaps flat or,
 * when releaseGasButtonInAction is false, is eased back by Update.
 */
using UnityEngine;

public class GasBtnCon : MonoBehaviour {
    public Camera uiCamera;
	private float touchChangY = 0f;
    //跳转变量
    private bool flag = false;
	public float rotationSpeed = 10;

    public Transform _transform;
    float x;
    float y;
    float z;


    public tk2dUIItem touchZone;
    private Vector3 positionSaves;
    private bool isFirstTouch;
    private bool isTouch;

    public tk2dSprite gasBtnSp;

    public GameObject tips;
    public GameObject main;
    public GameObject currentTips;

    /// <summary>
    /// When true, OnGasUp snaps the rotation to zero; when false, Update eases it back at
    /// rotationSpeed degrees per second.
    /// </summary>
    public bool releaseGasButtonInAction = true;
	// Use this for initialization
	void Start () {
        isTouch = false;
        isFirstTouch = false;
	    //跳转变量
	    flag = false;
        touchChangY = 0f;

	    _transform = transform;
	    x = _transform.position.x;
	    y = _transform.position.y;
	    z = _transform.position.z;

        // touchZone and gasBtnSp must be assigned before Start runs, since both are dereferenced
        // here.
        touchZone.OnDown +=OnGasDown;
        touchZone.OnUp += OnGasUp;

        gasBtnSp.color = new Color(1, 1, 1, 0.6f);
	}

	/// <summary>
	/// A tip already destroyed by a pedal press compares equal to null, so only a live tip is
	/// restored to full scale.
	/// </summary>
	public void ShowTipClone(){
		
		GameMain.GetInstance ().countTime = true;
		
        if(currentTips!=null){
		     currentTips.transform.localScale = Vector3.one;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
       
        UpdateGasPedal ();
		
	}
    void UpdateGasPedal()
    {
        
        if (isTouch)
        {
            // Records the touch start only on the first frame of a press; OnGasUp clears
            // isFirstTouch so the next press records afresh.
            if (!isFirstTouch)
            {
                isFirstTouch = true;
                positionSaves = uiCamera.ScreenToWorldPoint(touchZone.Touch.position);
            }

            float touchChangY = positionSaves.y - uiCamera.ScreenToWorldPoint(touchZone.Touch.position).y;
			//初始只有-5了
            
			touchChangY = -5f;
            
            if (currentTips != null)
            {
                Destroy(currentTips);
            }
            // Worked through: |-5| * 10 = 50, capped to 5 degrees, giving a ratio of 5 / 5 = 1,
            // which the next line sets to 1 in any case.
            float rotateAngle = Mathf.Abs(touchChangY) * 10;
            if (rotateAngle >= 5f)
            {
                rotateAngle = 5f;
            }
            float gasBackRatio = rotateAngle / 5f;
			gasBackRatio=1f;
            // With TierodButton off the ratio becomes -1 for reverse torque; the 0.1 dead zones
            // only zero values near 0, so a magnitude of 1 passes unchanged.
            if (!GameMain.GetInstance().TierodButton.IsOn)
            {
                gasBackRatio = -gasBackRatio;
                if (gasBackRatio >= -0.1f)
                {
                    gasBackRatio = 0f;
                }
            }
            else
            {
                if (gasBackRatio <= 0.1f)
                {
                    gasBackRatio = 0f;
                }
            }
            GameMain.GetInstance().carTarget.wfr.motorTorque = gasBackRatio * GameMain.GetInstance().carTarget.maxMoto;
            GameMain.GetInstance().carTarget.wfl.motorTorque = gasBackRatio * GameMain.GetInstance().carTarget.maxMoto;
            // MoveTowards moves the x angle toward rotateAngle by at most rotationSpeed *
            // deltaTime per frame, so 10 degrees per second at 60 fps is about 0.17 degrees.
            transform.localRotation =
                Quaternion.Euler(new Vector3(Mathf.MoveTowards(transform.localEulerAngles.x, rotateAngle, rotationSpeed * Time.deltaTime), 0, 0));
        }
        else
        {
            if (!releaseGasButtonInAction)
            {
                transform.localRotation =
                    Quaternion.Euler(new Vector3(Mathf.MoveTowards(transform.localEulerAngles.x, 0, rotationSpeed * Time.deltaTime), 0, 0));
            }
        }       
    }

    void OnGasDown()
    {
        GameMain.GetInstance().OnGasDown();      
        isTouch = true;
        gasBtnSp.color = new Color(1, 1, 1, 1f);
		GameMain.GetInstance ().tutorial.OnGasDown ();
    }

    void OnGasUp()
    {
        GameMain.GetInstance().OnGasUp();     
        isTouch = false;
        isFirstTouch = false;
        if (releaseGasButtonInAction)
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        // Torque is cleared here because Update stops writing it once isTouch is false.
        GameMain.GetInstance().carTarget.wfr.motorTorque = 0f;
        GameMain.GetInstance().carTarget.wfl.motorTorque = 0f;
        gasBtnSp.color = new Color(1, 1, 1, 0.6f);
    }
}
