/*
 * Runs the start screen. On Start it destroys any leftover loading widget, hands the loading
 * prefab to GameData, applies the sound and music settings from PlayerPrefs, and slides the start,
 * help and more-games buttons in with staggered HOTween tweens. Click handlers are attached in
 * OnEnable and removed in OnDisable. Start and help load other scenes, the settings button toggles
 * the music panel's vertical scale, and on Android the Escape key quits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class StartSurfaceControl : MonoBehaviour
{
    public tk2dUIItem b_StartGame;
    public tk2dUIItem b_MoreGame;
    public tk2dUIItem b_Setting;
    public tk2dUIItem b_Help;

    public GameObject loadingPlayerPrefs;
    public GameObject musicObj;
    public bool isShowMusicObj;

    /// <summary>
    /// Only x and y are used as written, because Start replaces each z with the button's own z, so
    /// the tweens move the buttons only within their current depth plane.
    /// </summary>
    Vector3 b_StartGamePosition = new Vector3(-1.17f, -0.1f, 9.5045f);
    Vector3 b_MoreGamePosition = new Vector3(-0.6f, -0.65f, 9.5045f);
    Vector3 b_HelpPosition = new Vector3(-0.9f, -0.4f, 9.5045f);

    void Start()
    {
        if (LoadingWidgetControl.Instance != null && LoadingWidgetControl.Instance.gameObject != null)
        {
            DestroyObject(LoadingWidgetControl.Instance.gameObject);
        }

        b_StartGamePosition.z = b_StartGame.transform.position.z;
        b_MoreGamePosition.z = b_MoreGame.transform.position.z;
        b_HelpPosition.z = b_Help.transform.position.z;

        GameData.loadingPlayerPrefs = loadingPlayerPrefs;

        ReadPlayerPrefs();

        ShowStartGameBtn();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }

    void OnEnable()
    {
        b_StartGame.OnClick += StartGame;
        // The static GameData handler must be removed in OnDisable with the same expression;
        // otherwise each re-enable would add it again and one click would call it several times.
        b_MoreGame.OnClick += GameData.MoreGames;
        b_Setting.OnClick += Setting;
        b_Help.OnClick += OnHelp;
    }

    void OnDisable()
    {
        b_StartGame.OnClick -= StartGame;
        b_MoreGame.OnClick -= GameData.MoreGames;
        b_Setting.OnClick -= Setting;
        b_Help.OnClick -= OnHelp;
    }

    void StartGame()
    {
        StartCoroutine(WaitAndLoadChooseLevel(0f));
    }

    /// <summary>
    /// Even with sec at 0, the coroutine yields before ChooseLevel loads, so the scene change
    /// happens on a later frame than the click.
    /// </summary>
    public IEnumerator WaitAndLoadChooseLevel(float sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("ChooseLevel");
    }

    void Setting()
    {
        // The settings button stays disabled for the 0.5 s scale tween, and the Invoke at the same
        // 0.5 s delay turns it back on through PressSetBtnComplete.
        b_Setting.enabled = false;
        if (isShowMusicObj)
        {
            iTween.ScaleTo(musicObj, iTween.Hash("time", 0.5, "y", 0, "EaseType", "easeOutBack"));
        }
        else {
            iTween.ScaleTo(musicObj, iTween.Hash("time", 0.5, "y", 1, "EaseType", "easeOutBack"));
        }
        // A true value means the panel is open, so the next click scales its y to 0; a false value
        // scales it to 1.
        isShowMusicObj = !isShowMusicObj;
        Invoke("PressSetBtnComplete", 0.5f);

        Debug.Log("Setting");
    }

    public void PressSetBtnComplete()
    {
        b_Setting.enabled = true;
        Debug.Log("ajkjghkjahgaga");
    }

    public void PressSetBtnComplete02()
    {
        b_Setting.enabled = true;
        Debug.Log("ajkjghkjahgaga");
    }

    void OnHelp()
    {
        Debug.Log("Help");
		Application.LoadLevel("Help");
    }

    void Quit()
    {
        Application.Quit();
    }

    void ReadPlayerPrefs()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            GameData.isEnglisgVersion = true;
        }
        else
        {
            GameData.isEnglisgVersion = true;
        }

        // A value above 0.5 turns a channel on. A missing SoundValue defaults to 1 and a missing
        // BgmValue to 2, so both start on, and the volumes are then fixed at 1 whatever was
        // stored.
        float sv = PlayerPrefs.GetFloat("SoundValue", 1);
        if (sv > 0.5f)
        {
            GameData.isOnSound = true;
        }
        else
        {
            GameData.isOnSound = false;
        }
        GameData.soundValue = 1f;

        float bv = PlayerPrefs.GetFloat("BgmValue", 2);
        if (bv > 0.5f)
        {
            GameData.isOnBgm = true;
        }
        else
        {
            GameData.isOnBgm = false;
        }
        GameData.bgmValue = 1f;

		// Background music plays through the main camera's AudioSource, which is muted when music
		// is off.
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
    }

    void ShowStartGameBtn()
    {
        // The three buttons are disabled while sliding in; EnableButtons, run when the last tween
        // (delay 0.6 s) completes, turns them back on.
        b_StartGame.enabled = false;
        b_Help.enabled = false;
        b_MoreGame.enabled = false;
        HOTween.To(b_StartGame.transform, 1, new TweenParms().
             Prop("position", b_StartGamePosition).
             Ease(EaseType.EaseOutExpo)
            );
        HOTween.To(b_Help.transform, 1, new TweenParms().
             Prop("position", b_HelpPosition).
             Ease(EaseType.EaseOutExpo).Delay(0.3f)
            );
       
        HOTween.To(b_MoreGame.transform, 1, new TweenParms().
             Prop("position", b_MoreGamePosition).
             OnComplete(EnableButtons).
             Ease(EaseType.EaseOutExpo).Delay(0.6f)
            );
    }

    /// <summary>
    /// Chains the help tween into the more-games tween through OnComplete, ending with
    /// EnableButtons, so the buttons move one after another.
    /// </summary>
    void ShowHelpBtn()
    {
        HOTween.To(b_Help.transform, 1, new TweenParms().
             Prop("position", b_HelpPosition).
             OnComplete(ShowMoreBtn).
             Ease(EaseType.EaseOutExpo)
            );
    }

    void ShowMoreBtn()
    {
        HOTween.To(b_MoreGame.transform, 1, new TweenParms().
             Prop("position", b_MoreGamePosition).
             OnComplete(EnableButtons).
             Ease(EaseType.EaseOutExpo)
            );
    }

    void EnableButtons()
    {
        b_StartGame.enabled = true;
        b_Help.enabled = true;
        b_MoreGame.enabled = true;
    }
}
