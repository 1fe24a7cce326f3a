/*
 * A pause menu. Show scales it in from zero, sets GameData.isStop and turns off the gas button,
 * and Hide reverses those flags and deactivates it. Retry resets GameData and loads the loading
 * scene, while continue switches the stop toggle on.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour
{
    public tk2dUIItem continueButton;
    public tk2dUIItem chooseButton;
    public tk2dUIItem retryButton;
    public tk2dUIItem backButton;
    public tk2dSprite textSprite;
    public tk2dUIToggleButton stopButton;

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

    /// <summary>
    /// Continue and retry are attached once here and never removed, while back and choose-level are
    /// re-wired on every enable; Start then hides the menu until Show is called.
    /// </summary>
    void Start()
    {
        continueButton.OnClick += ContinueGame;
        retryButton.OnClick += OnReset;
        transform.localScale = new Vector3(0, 0, 1);
        gameObject.active = false;
    }

    void Update()
    {
    }

    void OnReset()
    {
        GameData.Reset();
        GameData.LoadLoading();
    }

    public void Show()
    {
        GameData.isActiveGasBtn = false;
        gameObject.active = true;
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = true;

        iTween.ScaleTo(gameObject, iTween.Hash("name", "stopmenu", "time", 0.3, "x", 1, "y", 1, "EaseType", "easeOutBack"));
    }

    void ContinueGame()
    {
        stopButton.IsOn = true;
    }

    public void Hide()
    {
        GameData.isActiveGasBtn = true;

        // The named tween is stopped before the scale is zeroed, so a Show animation still running
        // cannot scale the hidden menu back up.
        if (gameObject.GetComponent<iTween>() != null)
        {
            iTween.StopByName("stopmenu");
        }
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = false;
        gameObject.active = false;
    }
}
