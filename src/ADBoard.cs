/*
 * Keeps the tip hidden at start. After ShowAd_tip hides the logo, Update blinks the tip on and off
 * every fadeSpeed seconds.
 */
using UnityEngine;

public class ADBoard : MonoBehaviour {
    public GameObject ad_tip;
    public GameObject ad_logo;
    public float fadeSpeed=0.5f;
    private float pastTime;
    private bool isShow;
	// Use this for initialization
	void Start () {
        isShow = false;
        ad_tip.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (isShow)
        {
            pastTime += Time.deltaTime;
            // With the default fadeSpeed of 0.5, the tip flips state twice per second, so one full
            // blink takes one second.
            if (pastTime >= fadeSpeed)
            {
                pastTime = 0f;
                if (ad_tip.activeInHierarchy)
                {
                    ad_tip.SetActive(false);
                }
                else
                {
                    ad_tip.SetActive(true);
                }
            }
        }
	}

    public void ShowAd_tip()
    {
        ad_logo.SetActive(false);
        ad_tip.SetActive(true);
        isShow = true;      

    }
}
