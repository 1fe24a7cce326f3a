/*
 * Pops up the game-over panel once, when GameData.isGameOver becomes true or when
 * GameData.gameTime reaches zero. The time-out case sets isGameOver itself. The isOn latch stops
 * the checks from firing again. Show freezes play through GameData.isStop and scales the panel in
 * with iTween. When music is on, a 0.5 s iTween delay calls PlayGameOverSound.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
    public tk2dUIItem chooseButton;
    public tk2dUIItem retryButton;
    public tk2dUIItem backButton;
    public tk2dUIItem moreButton;
    public tk2dSprite textSprit;
    static GameOverMenu instance;
    public static GameOverMenu GetInstance()
    {
    	return instance;
    }
    public AudioSource gameOverSound;
    public bool isOn;

    public tk2dTextMesh gameoverTip;
    public GameObject title;
    public bool hasSetTilePosition;

    public tk2dSprite timeOut;
    public tk2dSprite zhuangChe;
	 void Awake () 
     {
         instance = this;
	 }
     /// <summary>
     /// Subscribing in OnEnable and removing in OnDisable keeps one handler per button even if the
     /// menu is disabled and re-enabled.
     /// </summary>
     void OnEnable()
     {
         backButton.OnClick += GameData.LoadStartSurface;
         chooseButton.OnClick += GameData.LoadChooseLevel;
     }
     void OnDisable()
     {
         backButton.OnClick -= GameData.LoadStartSurface;
         chooseButton.OnClick -= GameData.LoadChooseLevel;
     }
	 //Use this for initialization
	void Start () {
        // Hidden by zero x and y scale until Show animates it to 1.
        transform.localScale = new Vector3(0, 0, 1);
        retryButton.OnClick += OnReset;
        moreButton.OnClick += OnMoreGame;
        
	}
    void OnMoreGame()
    {
        Debug.Log("OnMoreGame");
    }

    void OnReset()
    {
        GameData.Reset();
        GameData.LoadLoading();
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The crash check runs first, so if both causes hold in the same frame the crash sprite
        // shows and the isOn latch skips the time-out branch.
        if (GameData.isGameOver && !isOn)
        {
            timeOut.color = Color.clear;
            zhuangChe.color = Color.white;
            Debug.Log("game over!!!!");
            Show();
            isOn = true;
            if (GameData.isOnBgm)
            {
                // The MoveTo is used only for its 0.5 s oncomplete callback to PlayGameOverSound.
                iTween.MoveTo(gameObject, iTween.Hash("name", "playGameOverSound", "time", 0.5f, "oncomplete", "PlayGameOverSound"));
            }
        }
        if (GameData.gameTime <= 0 && !isOn)
        {
            timeOut.color = Color.white;
            zhuangChe.color = Color.clear;
            Show();
            isOn = true;
            GameData.isGameOver = true;
            if (GameData.isOnBgm)
            {
                iTween.MoveTo(gameObject, iTween.Hash("name", "playGameOverSound", "time", 0.5f, "oncomplete", "PlayGameOverSound"));
            }
        }


	}
    public void PlayGameOverSound()
    {
        // Uses the music volume and music toggle, not the sound-effect settings.
        gameOverSound.volume = GameData.bgmValue;
        gameOverSound.loop = false;
        gameOverSound.Play();
    }
    public void Show()
    {
        //load ad
        Instantiate(Resources.Load("housead"));

        GameData.isActiveGasBtn = false;
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = true;
        iTween.ScaleTo(gameObject, iTween.Hash("name", "gameovermenu", "time", 0.5f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
    }
    public void Hide()
    {
        // Stops the scale-in tween so it cannot reopen the panel after it is hidden.
        iTween.StopByName("gameovermenu");
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = false;
    }

    public void SetGameOverTip(string result)
    {
        gameoverTip.text = result;
        gameoverTip.Commit();
    }

    /// <summary>
    /// The title moves on every call, but the two buttons rise by 0.15 only on the first call
    /// because of hasSetTilePosition.
    /// </summary>
    public void SetGameOverTitleHeigh(float height = 0.7060032f)
    {
        title.transform.localPosition = new Vector3(title.transform.localPosition.x, height, title.transform.localPosition.z);
        if (!hasSetTilePosition)
        {
            chooseButton.transform.localPosition = new Vector3(chooseButton.transform.localPosition.x, chooseButton.transform.localPosition.y + 0.15f, chooseButton.transform.localPosition.z);
            retryButton.transform.localPosition = new Vector3(retryButton.transform.localPosition.x, retryButton.transform.localPosition.y + 0.15f, retryButton.transform.localPosition.z);
            
        }

        hasSetTilePosition = true;
    }
}
