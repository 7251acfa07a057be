using UnityEngine;
using System.Collections;

public class splash : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GoogleAnalytics.instance.LogScreen ("Splash");
		StartCoroutine ("Delay");

		// The screen stays on for the rest of the app.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("Main Menu");
	}
}
