// Stand-in for the Google Analytics plug-in: sends nothing; records each screen in the engine's log.
using UnityEngine;

public class GoogleAnalytics {
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title)
	{
		Engine.Log("screen " + title);
	}
}
