/*
 * Handles the main menu: it resets a few PlayerPrefs flags on start and opens the exit dialog on
 * the back key. Its buttons open external pages, send a feedback email through an Android plugin,
 * quit, or load the level selection scene after a two-second delay and an interstitial.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	
	public GameObject loading;
	public GameObject playButton;
	public GameObject moreappsButton;
	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;
	RaycastHit hit;
	Ray myRay;
	
	void Awake()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	// Use this for initialization
	void Start () 
	{
		GoogleAnalytics.instance.LogScreen ("Main Menu");

		// These values are overwritten on every visit to the menu, so any earlier setting is lost.
		PlayerPrefs.SetInt ("check", 0);
		PlayerPrefs.SetInt ("Vehicle", 1);
		if(PlayerPrefs.GetInt("start") != 1)
		{
			PlayerPrefs.SetInt("start", 1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Show Exit Dialogue when the physical Back button is pressed.
		if (Input.GetKey(KeyCode.Escape))
		{
			// Only opens the dialog; exitNoButton is what closes it.
			exitDialog.SetActive(true);
		}
	}

	public void SendFeedbackMail()
	{		
		AndroidJavaClass activityClass = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
		AndroidJavaObject activityInstance = activityClass.CallStatic<AndroidJavaObject>("instance");
		activityInstance.Call("sendEmail", "Garbage Truck Simulator" , "com.samplestudio.garbagetrucksimulator"," 1, 1.0 ","admin@studio.example");
	}
	
	//Play Button function
	public void Play()
	{
		// The loading panel covers the two-second wait before the wait coroutine loads the next
		// scene.
		loading.SetActive (true);
		StartCoroutine("wait");
	}
	
	//MoreApps button function
	public void MoreApps()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}

	public void FaceBook()
	{
		Application.OpenURL ("https://www.facebook.com/samplestudio");
	}
	
	public void exitYesButton()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.Quit();
		}
		else
		{
			Application.Quit ();
		}
	}
	
	public void exitNoButton()
	{
		exitDialog.SetActive (false);
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(2f);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("Level Selection");
		AdsHandler.Instance.LoadAd ();
		StopCoroutine("wait");
		
	}
}
