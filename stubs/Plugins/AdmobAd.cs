// Stand-in for the AdMob plug-in: shows no ad; records in the engine's log what the game asked of it.
using UnityEngine;

public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd(bool option)
	{
		Engine.Log("interstitial loaded");
	}

	// Only a loaded interstitial is shown, and showing it uses it up.
	public void ShowInterstitialAd()
	{
		if (Engine.Lines.LastIndexOf("interstitial loaded") > Engine.Lines.LastIndexOf("interstitial shown"))
			Engine.Log("interstitial shown");
	}
}
