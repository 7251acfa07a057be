// Stand-in for the banner ad plug-in: requests nothing; records the request in the engine's log.
using UnityEngine;

public class AdsHandler {
	public static readonly AdsHandler Instance = new AdsHandler();

	public void LoadAd()
	{
		Engine.Log("ad requested");
	}
}
