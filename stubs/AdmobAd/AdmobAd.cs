// Stand-in for the AdMob plug-in (AdmobAd): an ad SDK, not rebuilt; it keeps and prints what it was asked and shows nothing.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;

	public string AdUnitId { get; private set; }
	public int InterstitialRequests { get; private set; }

	public static AdmobAd Instance ()
	{
		if (instance == null) instance = new AdmobAd();
		return instance;
	}

	public void Init (string adUnitId)
	{
		AdUnitId = adUnitId;
		Debug.Log("AdmobAd: init " + adUnitId);
	}

	public void LoadInterstitialAd ()
	{
		InterstitialRequests++;
		Debug.Log("AdmobAd: interstitial ad requested");
	}
}
