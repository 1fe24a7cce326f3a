/*
 * Shows a red tk2d text warning that fades out: Show makes it opaque red, then tweens its alpha to
 * zero over 2 seconds after a 1 second delay.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TheYellowLine : MonoBehaviour {

    private tk2dTextMesh text;
    public bool isShow = false;

	// Use this for initialization
	void Awake () {
        text = this.gameObject.GetComponent<tk2dTextMesh>();
	}

    void Start()
    {
        text.color = new Color(1, 0, 0, 0);
        isShow = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show()
    {
        isShow = true;
        text.color = Color.red;
        HOTween.To(text, 2f, new TweenParms()    
        .Prop("color", new Color(1, 0, 0, 0))
        .OnComplete(Hide)
        .Delay(1f));
    }
    void Hide()
    {
        // Runs as the fade's completion callback, so isShow stays true for the whole 1 second
        // delay plus 2 second fade.
        isShow = false;
        text.color = new Color(1, 0, 0, 0);
    }
    void OnHideComplete()
    {

    }
}
