/*
 * Runs the driving scene: Awake sets the level's countdown in GameData, and Start wires the brake,
 * gear, view, door and pause controls to the car, cameras and tutorial. Each frame Update counts
 * the clock down unless GameData.isStop is set, shows it as mm:ss, steers the car from the wheel
 * or keyboard, and fades the background music toward silence or full volume depending on
 * isFadeOut. Closing the door enables the gas button, sounds the alarm and starts the music
 * fade-in by timed Invoke calls. Opening the door disables the gas button. ShowWinMenu freezes
 * play and spawns the result screen once.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {
    public RanTheRedLight ranTheRedLight;
    public TheWrongSide theWrongSide;
    public TheYellowLine theYellowLine;
    public MiniMap miniMap;

    public Car carTarget;

    public tk2dTextMesh Timetext;

    public tk2dUIItem gasButton;
    public GasBtnCon gasbtnCon;
    public tk2dButton breakeButton;
    public tk2dUIToggleButton TierodButton;
    public tk2dUIToggleButton changeViewButton;
    public tk2dUIToggleButton doorToggle;
    public FlashControl[] doorToggleSpriteFlash;
    public tk2dUIToggleButton stopButton;
    public tk2dUIManager uiManager;
    public GameObject winMenu;
    public StopMenu stopMenu;
    public Camera fistCamera;
    public GameObject glasses;
    public CameraFollow godCamera;
    public AudioSource bgmSound;
    public PanCtrl pan;
    public GameObject loadingPlayerPrefs;

    /// <summary>
    /// Set in Awake; GetInstance returns null until a GameMain has awoken, and SetDoorToggleEnable
    /// reaches the tutorial through it.
    /// </summary>
    static GameMain instance = null;
    public static GameMain GetInstance()
    {
        return instance;
    }

    private bool isMotoSoundPlaying;
    public GameObject[] tips;

    public bool countTime;
    public int state;
    /// <summary>
    /// Base countdown in seconds; Awake adds 30 plus 17 per level on top of this.
    /// </summary>
    public float time = 100;
    /// <summary>
    /// Copied into GameData.winGold; the win menu awards the time star only when more than this
    /// many seconds remain.
    /// </summary>
    public int winGold = 20;
    /// <summary>
    /// Seconds left before the hazard tip hides; OnShowTip sets it to 3 and Update counts it down
    /// while the game is not stopped.
    /// </summary>
    public float tipShowTime;

    public tk2dSprite TierodButtonSp;

    public GameObject tipsss;

    public GameObject uiCamare;

    public AudioSource closeDoor;
    public AudioSource openDoor;
    public AudioSource alarm;
    public GameObject schoolArrow;
    /// <summary>
    /// While true, Update fades the music toward 0, otherwise toward 1; starting true keeps the
    /// music silent until PlayBgm or a door close clears it.
    /// </summary>
    public bool isFadeOut = true;
    public TutorialControl tutorial;

    void Awake()
    {
        if (schoolArrow)
        {
            schoolArrow.SetActive(false);
        }
        instance = this;
        // Example with time 100: level 2 gets 100 + 30 + 34 = 164 s; level 1 gets 100 + 30 + 17 +
        // 30 = 177 s. levelTotalTime keeps the starting value so the win menu can work out time
        // used.
        GameData.gameTime = time + 30 + 17 * GameData.currentLevel;
        if (GameData.currentLevel == 1)
        {
            GameData.gameTime += 30f;
        }
        GameData.levelTotalTime = GameData.gameTime;
        GameData.winGold = winGold;

    }

	 //Use this for initialization
	void Start ()
    {

        transform.position = new Vector3(transform.position.x, -4200, transform.position.z);
         if(LoadingWidgetControl.Instance != null && LoadingWidgetControl.Instance.gameObject != null){
             Destroy(LoadingWidgetControl.Instance.gameObject);
         }
        SetDoorToggleEnable(false);
        // Needs a scene object named exactly "Car"; GameObject.Find returns null otherwise and the
        // lines below throw.
        carTarget = GameObject.Find("Car").GetComponent<Car>();
        miniMap.policeCar = carTarget.transform;
        // Rigidbody.centerOfMass is local to the car, so only the height moves, to -1; a lower
        // mass centre makes the body harder to tip in turns.
        carTarget.rigidbody.centerOfMass = new Vector3(carTarget.rigidbody.centerOfMass.x, -1, carTarget.rigidbody.centerOfMass.z);
        breakeButton.ButtonUpEvent += OnBreakUp;
        breakeButton.ButtonDownEvent += OnBreakDown;
        changeViewButton.OnToggle += ChangeView;
        doorToggle.OnToggle += OnDoorToggle;
        doorToggle.audio.volume = GameData.soundValue;
        doorToggle.audio.mute = !GameData.isOnSound;
        stopButton.OnToggle += StopGame;
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);

        // The gear button rests at 60% alpha; OnTierodButtonDown raises it to full and
        // OnTierodButtonUp restores 0.6.
        TierodButton.offStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
        TierodButton.onStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
        tk2dUIItem tkitem = TierodButton.GetComponent<tk2dUIItem>();
        tkitem.OnUp += OnTierodButtonUp;
        tkitem.OnDown += OnTierodButtonDown;


        godCamera.target = carTarget.targetPoint;
        godCamera.InitPosition();
        fistCamera = carTarget.fistCamera;

        godCamera.enabled = true;
        fistCamera.enabled = false;
        // On level 1 the clock does not count down from here.
        if (GameData.currentLevel == 1)
        {
            countTime = false;
        }
        else
        {
            countTime = true;
        }
        // PlayBgm runs after 4 s and starts the fade-in on every level except 2.
        Invoke("PlayBgm", 4);
        if (GameData.isOnBgm)
        {
            // Music starts playing at volume 0 so BgmFadeIn can raise it smoothly instead of
            // jumping in.
            bgmSound.volume = 0;
            bgmSound.loop = true;
            bgmSound.Play();
        }
        if (GameData.currentLevel == 1)
        {

        }
        else
        {
            // On levels other than 1 the alarm sounds after 2.5 s. On level 1 it waits for the
            // door to close.
            Invoke("CloseDoored", 2.5f);
        }
        if (carTarget.rightLight != null)
        {
            carTarget.rightLight.gameObject.SetActive(false);
            carTarget.leftLight.gameObject.SetActive(false);
        }

        GameData.Reset();

        GameData.loadingPlayerPrefs = loadingPlayerPrefs;

        // ChangeView is already subscribed, so any toggle events raised by flipping IsOn off then
        // on switch the view twice and end on the overhead camera with the glasses hidden.
        tips[0].transform.localScale = Vector3.zero;
        changeViewButton.IsOn = false;
        changeViewButton.IsOn = true;

    }

    void PlayBgm()
    {
        // On level 2 isFadeOut stays true, so the music remains silent until CloseDoored02 clears
        // it.
        if (GameData.currentLevel == 2)
        {
        }
        else
        {
            isFadeOut = false;
        }
    }
    void OnTierodButtonDown()
    {
        TierodButton.offStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1f);
        TierodButton.onStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1f);
        TierodButtonSp.color = new Color(1.0f, 1.0f, 1.0f, 1f);

        tutorial.OnGearBoxDown();
    }
    void OnTierodButtonUp()
    {
        TierodButton.offStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
        TierodButton.onStateGO.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
        TierodButtonSp.color = new Color(1.0f, 1.0f, 1.0f, .6f);
    }

    /// <summary>
    /// The pause menu opens when the toggle goes off and closes when it comes back on, so the on
    /// state means playing.
    /// </summary>
    void StopGame(tk2dUIToggleButton obj)
    {
        if (!stopButton.IsOn)
        {
            stopMenu.Show();
        }
        else
        {
            stopMenu.Hide();
        }
    }

    /// <summary>
    /// The switch follows godCamera.enabled, not the toggle's IsOn, so every toggle event flips the
    /// view. Both the Camera component and its GameObject are switched. The glasses overlay is
    /// scaled in only for first person.
    /// </summary>
    void ChangeView(tk2dUIToggleButton obj)
    {
        if (godCamera.enabled)
        {
            godCamera.enabled = false;
            fistCamera.enabled = true;
            fistCamera.gameObject.active = true;
            godCamera.gameObject.active = false;
            carTarget.SetGlassCameraEnable(true);
            glasses.transform.localScale = Vector3.one;
        }
        else
        {
            glasses.transform.localScale = Vector3.zero;
            carTarget.SetGlassCameraEnable(false);
            godCamera.enabled = true;
            fistCamera.enabled = false;
            fistCamera.gameObject.active = false;
            godCamera.gameObject.active = true;
        }
    }
    void OnGasPressed(tk2dButton soure)
    {
    }
    void OnGasDown(tk2dButton soure)
    {
        OnGasDown();
    }

    /// <summary>
    /// The engine sound starts on the first press only; nothing in this class clears
    /// isMotoSoundPlaying.
    /// </summary>
    public void OnGasDown()
    {
        if (!isMotoSoundPlaying)
        {
            carTarget.PlayMotoSound();
            isMotoSoundPlaying = true;
        }
    }

    /// <summary>
    /// Zeroes motorTorque on wfr and wfl; the button overload below does the same.
    /// </summary>
    public void OnGasUp()
    {
        carTarget.wfr.motorTorque = 0;
        carTarget.wfl.motorTorque = 0;
    }

    void OnGasUp(tk2dButton soure)
    {
        carTarget.wfr.motorTorque = 0;
        carTarget.wfl.motorTorque = 0;
    }
    void OnBreakDown(tk2dButton soure)
    {
        // Holding the brake sets a fixed torque of 100; releasing restores the car's own
        // carBreakToque.
        carTarget.nowCarBreakToque = 100;
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1f);

        tutorial.OnBrakeDown();
    }
    void OnBreakUp(tk2dButton soure)
    {
        carTarget.nowCarBreakToque = carTarget.carBreakToque;
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, .6f);
    }
    
    // Update is called once per frame
    void Update()
    {
        // Music is stopped every frame while the game is over or won, so a fade-in cannot restart
        // it.
        if (GameData.isGameOver)
        {
            bgmSound.Stop();
        }
        if (GameData.isWin)
        {
            bgmSound.Stop();
        }
        if (!GameData.isStop)
        {
            if(countTime){
                GameData.gameTime -= Time.deltaTime;
            }


            // Truncates to whole seconds and clamps at 0. Example: 125.7 becomes 125 and shows
            // "02:05".
            int seconds = (int)GameData.gameTime;
            if (seconds < 0)
            {
                seconds = 0;
            }
            Timetext.text = seconds + "s";
            Timetext.text = (seconds/60).ToString("D2")+":"+(seconds%60).ToString("D2");
            Timetext.Commit();

            // The tip hides only on the frame its timer drops below zero; OnShowTip restarts the
            // timer.
            if (tipShowTime > 0) {
                tipShowTime -= Time.deltaTime;
                if (tipShowTime < 0) {
                    tips[0].transform.localScale = Vector3.zero;
                }
            }
                
        }
        // Runs even while stopped. The wheel's angle as a fraction of pan.maxSteer is negated and
        // scaled to the car's range. Example: angle 45 of 90 gives -0.5 × carTarget.maxSteer. On
        // PC with the wheel enabled, the keyboard axis is applied after it and wins for that
        // frame.
        carTarget.SteerAngle(-(pan.angle / pan.maxSteer) * carTarget.maxSteer);
        if (GameData.isPC&&pan.enabled)
        {
            carTarget.SteerAngle(Input.GetAxis("Horizontal") * carTarget.maxSteer);
        }
        if (isFadeOut)
        {
            BgmFadeOut();
        }
        else
        {
            BgmFadeIn();
        }
    }

    void CloseDoored()
    {
        if (GameData.isOnSound)
        {
            alarm.Play();
        }
    }

    /// <summary>
    /// Sounds the alarm 1 s after the call.
    /// </summary>
    public void PlayCloseDoorAlarm(){
        Invoke("CloseDoored",1);
    }

    /// <summary>
    /// Invoked 2 s after the door closes to start the music fade-in.
    /// </summary>
    void CloseDoored02()
    {
        isFadeOut = false;
    }

    void BgmFadeOut()
    {
        if (bgmSound.isPlaying) 
            bgmSound.volume = Mathf.MoveTowards(bgmSound.volume, 0, Time.deltaTime*0.5f);
    }

    void BgmFadeIn()
    {
        if (bgmSound.isPlaying) 
            bgmSound.volume = Mathf.Lerp(bgmSound.volume, 1, Time.deltaTime*0.5f);
    }

    void OnDoorToggle(tk2dUIToggleButton obj)
    {
        // IsOn means the door is closing. Both branches lock the toggle until
        // SetDoorToggleEnable(true) is called again.
        if (obj.IsOn)
        {
            if (GameData.isOnSound)
            {
                closeDoor.Play();
            }
            if (GameData.currentLevel == 1)
            {
                Invoke("CloseDoored", 1);
            }
            // Starts the music fade-in 2 s after the door closes, on every level.
            Invoke("CloseDoored02", 2);
            SetDoorToggleEnable(false);
            Car.GetInstance().CloseDoor();
            gasButton.enabled = true;
            //开始的动画提示
            if (GameData.currentLevel == 1 && !PlayerPrefs.HasKey("firstGame") && gasbtnCon != null)
            {
                gasbtnCon.currentTips = Instantiate(gasbtnCon.tips) as GameObject;
                gasbtnCon.currentTips.transform.parent = transform;
                gasbtnCon.currentTips.transform.localPosition = new Vector3(3.5f, -1.5f, 10.8f);

                gasbtnCon.currentTips.transform.parent = gasbtnCon._transform;
                PlayerPrefs.SetInt("firstGame", 1);
            }
        }
        else
        {
            if (GameData.isOnSound)
            {
                openDoor.Play();
            }

            // With the door open the car cannot be driven from the gas button.
            gasButton.enabled = false;
            SetDoorToggleEnable(false);
            Car.GetInstance().OpenDoor();
        }
    }


    public void ShowSchoolArraw() {
        schoolArrow.SetActive(true);
    }



    public void SetDoorToggleEnable(bool isEnable)
    {
        Debug.Log("SetDoorToggleEnable : "+isEnable);
        doorToggle.enabled = isEnable;
        // The two door sprites show white while the toggle is usable and turn clear while it is
        // locked.
        if (isEnable) {
            doorToggleSpriteFlash[0].gameObject.GetComponent<tk2dSprite>().color = UnityEngine.Color.white;
            doorToggleSpriteFlash[1].gameObject.GetComponent<tk2dSprite>().color = UnityEngine.Color.white;



            //只在关卡2和3上有这种情况
            if (GameData.currentLevel == 2 || GameData.currentLevel == 3)
            {
                // In a school-off parking area the tutorial skips ahead by 2 steps. On level 2
                // this happens only below step 1 and on level 3 only below step 2. Example: level
                // 3 at step 1 goes to step 3.
                if (carTarget.currentParkingArea != null && carTarget.currentParkingArea.isSchoolOff)
                {
                    if (GameData.currentLevel == 2)
                    {
                        //直接下一句，表示进入了对应的小游戏
                        if (GameMain.GetInstance().tutorial.currentTutorialIndex < 1)
                        {
                            GameMain.GetInstance().tutorial.currentTutorialIndex += 2;
                        }
                    }
                    else if (GameData.currentLevel == 3)
                    {
                        if(GameMain.GetInstance().tutorial.currentTutorialIndex < 2){
                             GameMain.GetInstance().tutorial.currentTutorialIndex += 2;
                        }
                       
                    }
                }
                GameMain.GetInstance().tutorial.ShowCurrentTutorialTip(false);
            }
        }
        else
        {
            doorToggleSpriteFlash[0].gameObject.GetComponent<tk2dSprite>().color = UnityEngine.Color.clear;
            doorToggleSpriteFlash[1].gameObject.GetComponent<tk2dSprite>().color = UnityEngine.Color.clear;
            // Locking the toggle on levels 2 and 3 hides the current tutorial tip.
            if (GameData.currentLevel == 2 || GameData.currentLevel == 3)
            {
                GameMain.GetInstance().tutorial.HideCurrentTutorialTip(true);
            }
        }
    }

    public void OnShowTip(string tipName) {
        // Any name restarts the 3 s timer, but only "Dog", "Human" and "TrafficLights" change
        // which tips show. tips needs at least four entries. tips[0] shows with exactly one of
        // tips[1] to tips[3].
        tipShowTime = 3f;
        if (tipName == "Dog") {
            tips[0].transform.localScale = Vector3.one;
            tips[1].transform.localScale = Vector3.one;
            tips[2].transform.localScale = Vector3.zero;
            tips[3].transform.localScale = Vector3.zero;
        }
        else if (tipName == "Human") {
            tips[0].transform.localScale = Vector3.one;
            tips[1].transform.localScale = Vector3.zero;
            tips[2].transform.localScale = Vector3.one;
            tips[3].transform.localScale = Vector3.zero;
        }
        else if (tipName == "TrafficLights") {
            tips[0].transform.localScale = Vector3.one;
            tips[1].transform.localScale = Vector3.zero;
            tips[2].transform.localScale = Vector3.zero;
            tips[3].transform.localScale = Vector3.one;
        }
    }

    //设置按钮
    public void FreshButtonEnable(bool flag){
        gasButton.enabled = flag;
        stopButton.enabled = flag;
        changeViewButton.enabled = flag;
        TierodButton.enabled = flag;
    }

    //显示结果页面
    public void ShowWinMenu() {
        // The isWin guard makes only the first call spawn a menu. Setting isStop freezes the clock
        // in Update. The menu is loaded from Resources "Prefab/WinMenu" and parented under the
        // scene object named "tk2dUIManager".
        if (GameData.isWin)
        {
            return;
        }
        GameData.isStop = true;
        GameData.isWin = true;

        GameObject obj = GameObject.Find("tk2dUIManager");
        GameObject winMenuObj = Instantiate(Resources.Load("Prefab/WinMenu")) as GameObject;
        winMenuObj.transform.parent = obj.transform;
    }

}
