/*
 * Result screen after a win. ShowResult awards up to three points: more time left than winGold,
 * every student dropped off, and no traffic violations. It fills the texts and dims the star for
 * each missed point. Start saves the best grade per level and pops in one star per point at 0.8 s
 * steps, each with a higher-pitched chime. It then reveals the buttons. Next moves to the
 * following level, or to level select after the last one.
 */
using UnityEngine;

public class GameWinMenu : MonoBehaviour {
    public GameObject s1;
    public GameObject s2;
    public GameObject s3;

    public tk2dUIItem nextButton;
    public tk2dUIItem backButton;
    public tk2dUIItem resetButton;
    public tk2dUIItem moreButton;
    
    /// <summary>
    /// Delay before the buttons appear, equal to the last star's delay; 0 when no star is earned.
    /// </summary>
    public float showtime;
    public AudioSource starSound;
    public AudioSource winSound;

    public GameObject loadingPlayerPrefs;

    public tk2dSprite lightCup;
    public tk2dSprite darkCup;
    public Color outOfRangeColor;
    public tk2dTextMesh useTimeText;
    public tk2dTextMesh useTimeRangeText;
    public tk2dTextMesh studentNumText;
    public tk2dTextMesh studentNumRangeText;
    public tk2dTextMesh trafficText;
    //color
    public int darkStarSpriteId;
    /// <summary>
    /// Sprite ids used for unearned and earned result stars.
    /// </summary>
    public int lightStarSpriteId = 1;

    public tk2dSprite[] resultStars;
    public int grade;


    void OnEnable()
    {
        backButton.OnClick += GameData.LoadStartSurface;
    }
    void OnDisable()
    {
        backButton.OnClick -= GameData.LoadStartSurface;
    }

    void LoadChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");
    }

    void LoadStartSuiface()
    {
        Application.LoadLevel("StartSurface");
    }

    /// <summary>
    /// Keeps the best grade per level in PlayerPrefs under "Level"+n, or "DebugLevel"+n in the
    /// debug build. The default of -1 means a first grade of 0 is still stored. Example: stored 2
    /// on level 4 is replaced by 3 but kept over 1.
    /// </summary>
    private void SaveGrade(int newGrade = 0)
    {
        grade = newGrade;

        
        if (GameData.isDebugVersioin)
        {
            if (newGrade > PlayerPrefs.GetInt("DebugLevel" + GameData.currentLevel,-1))
            {
                PlayerPrefs.SetInt("DebugLevel" + GameData.currentLevel, newGrade);
            }
        }
        else{
            if (newGrade > PlayerPrefs.GetInt("Level" + GameData.currentLevel,-1))
            {
                PlayerPrefs.SetInt("Level" + GameData.currentLevel, newGrade);
            }

        }
    }

    void OnMore()
    {
        Debug.Log("OnMore");
    }

	//Use this for initialization
	void Start () 
    {
        Instantiate(Resources.Load("housead"));
        GameData.isActiveGasBtn = false;


        moreButton.OnClick += OnMore;
        resetButton.OnClick += OnReset;
        nextButton.OnClick += OnNextLevel;
        // All stars and buttons start at zero scale so the tweens below can pop them in.
        s1.transform.localScale = new Vector3(0, 0, 1);
        s2.transform.localScale = new Vector3(0, 0, 1);
        s3.transform.localScale = new Vector3(0, 0, 1);
        nextButton.transform.localScale = new Vector3(0, 0, 1);
        backButton.transform.localScale = new Vector3(0, 0, 1);
        resetButton.transform.localScale = new Vector3(0, 0, 1);
        moreButton.transform.localScale = new Vector3(0, 0, 1);
        //判定等级
       
        ShowResult();
        

        // Star k appears after 0.8 × k s. A zero-length MoveTo with the same delay fires the
        // matching PlayN chime.
        if (grade == 3)
        {
            
            SaveGrade(3);
            showtime = 2.4f;
            iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(s2.gameObject, iTween.Hash("delay", 1.6f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(s3.gameObject, iTween.Hash("delay", 2.4f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8f, "time", 0, "oncomplete", "Play1"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 1.6f, "time", 0, "oncomplete", "Play2"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 2.4f, "time", 0, "oncomplete", "Play3"));
        }
        else if (grade == 2)
        {
            SaveGrade(2);
            showtime = 1.6f;
            iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(s2.gameObject, iTween.Hash("delay", 1.6f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8f, "time", 0, "oncomplete", "Play1"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 1.6f, "time", 0, "oncomplete", "Play2"));
        }
        else if (grade == 1)
        {
            SaveGrade(1);
            showtime = 0.8f;
            iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8f, "time", 0, "oncomplete", "Play1"));
        }
        else
        {
            SaveGrade(0);
            showtime = 0;
        }
        // This ScaleTo has no target size and acts as a timer that calls ShowButton after
        // showtime.
        iTween.ScaleTo(gameObject, iTween.Hash("delay", showtime, "oncomplete", "ShowButton"));
	}
    public void ShowButton()
    {
        iTween.ScaleTo(nextButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack")); 
        iTween.ScaleTo(resetButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack")); 
        iTween.ScaleTo(backButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack")); 
        iTween.ScaleTo(moreButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack")); 
        if (GameData.isOnBgm)
        {
            winSound.volume = GameData.bgmValue;
            winSound.Play();
        }
    }

    public void OnNextLevel()
    {
        // The level count goes up before the check. Example: totalLevel 10, finishing level 10
        // gives 11, which goes to level select.
        GameData.currentLevel++;
        if (GameData.currentLevel > GameData.totalLevel)
        {
            GameData.LoadChooseLevel();
        }
        else
        {
            GameData.LoadLoading();
        }
    }
    public void Play1()
    {
        if (GameData.isOnSound)
        {
            starSound.pitch = 1f;
            starSound.volume = GameData.soundValue;
            // Stop before Play restarts the chime even if the previous star's chime is still
            // playing. Pitch rises 1, 1.2, 1.6 across the three stars.
            starSound.Stop();
            starSound.Play();
        }
    }
    public void Play2()
    {
        if (GameData.isOnSound) {
            starSound.pitch = 1.2f;
            starSound.volume = GameData.soundValue;
            starSound.Stop();
            starSound.Play();
        }
    }
    public void Play3()
    {
        if (GameData.isOnSound) {
            starSound.pitch = 1.6f;
            starSound.volume = GameData.soundValue;
            starSound.Stop();
            starSound.Play();
        }
    }
	void OnReset(){
        GameData.Reset();
        GameData.LoadLoading();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Example: levelTotalTime 164, winGold 20, gameTime 50.3. Time used is (int)113.7 = 113, shown
    /// as "113s", with range "(144/164)". Since 50.3 &gt; 20 the time point is earned. Each missed
    /// point tints its text with outOfRangeColor and darkens the matching resultStars entry.
    /// </summary>
    private void ShowResult()
    {
        grade = 0;


        useTimeText.text = ((int)(GameData.levelTotalTime - GameData.gameTime)).ToString() + "s";
        useTimeRangeText.text = "(" + ((int)(GameData.levelTotalTime - GameData.winGold)).ToString() + "/"+((int)GameData.levelTotalTime).ToString()+")";

        if (GameData.gameTime > GameData.winGold)
        {
            grade++;
        }
        else
        {

            useTimeText.color = outOfRangeColor;
            resultStars[0].spriteId = darkStarSpriteId;
        }
        studentNumText.text = Car.GetInstance().getOffStudentCount.ToString();
        studentNumRangeText.text = "/"+Car.GetInstance().students.Length.ToString();
        // The student point requires getOffStudentCount to equal the full students array length.
        if (Car.GetInstance().getOffStudentCount == Car.GetInstance().students.Length)
        {
            grade++;
        }
        else
        {
            studentNumText.color = outOfRangeColor;
            resultStars[1].spriteId = darkStarSpriteId;
        }

        if (Car.GetInstance().trafficDetection.illegalTrafficCount == 0)
        {
            trafficText.text = "No";
            grade++;
        }
        else
        {
            trafficText.text = "Yes";
            trafficText.color = outOfRangeColor;
            resultStars[2].spriteId = darkStarSpriteId;
        }
    }
}
