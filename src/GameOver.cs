/*
 * Shows the result screen chosen by the GameOver string in PlayerPrefs. Time-up and crash results
 * get zeroed texts and a fail panel, while a level completion may award earnings, unlock the next
 * level and offer a next button. The buttons then return to the menu, replay the level or advance.
 * Both level loads wait two seconds and show an interstitial before loading the scene named Level
 * plus the number.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	
	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject nextButton;
	public GameObject loading;
	public Text earningTxt;
	public GameObject totalEarningTxt;
	public Text timeTxt;
	public GameObject RateUsDialogue;
	public int totalEarning;
	public AudioClip levelCompleteClip;
	public AudioClip gameoverclip;
	private RaycastHit hit;
	private Ray myRay;

	void Awake()
	{
		// Requests an interstitial early so that one can be shown by the two-second level loads
		// below.
		AdmobAd.Instance ().LoadInterstitialAd (true);
	
	}

	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.GetString ("GameOver") == "TimeUp")
		{
			GoogleAnalytics.instance.LogScreen ("TimeUp"+ PlayerPrefs.GetInt("Level"));
			GetComponent<AudioSource> ().PlayOneShot (gameoverclip);
			earningTxt.GetComponent<Text> ().text = 0.ToString ();
			timeTxt.GetComponent<Text> ().text = (0 + "sec").ToString ();
			timeUp.SetActive (true);
		}
		if (PlayerPrefs.GetString ("GameOver") == "Crash")
		{
			GoogleAnalytics.instance.LogScreen ("Crash"+ PlayerPrefs.GetInt("Level"));
			GetComponent<AudioSource> ().PlayOneShot (gameoverclip);
			earningTxt.GetComponent<Text> ().text = 0.ToString ();
			timeTxt.GetComponent<Text> ().text = (0 + "sec").ToString ();
			crash.SetActive (true);
		}

		if(PlayerPrefs.GetString("GameOver") == "LevelComplete")
		{
			GoogleAnalytics.instance.LogScreen ("LevelComplete"+ PlayerPrefs.GetInt("Level"));
			//Get Time of level completed
			if(PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
			{
				timeTxt.GetComponent<Text>().text= (PlayerPrefs.GetInt("Time")+"sec").ToString();
				earningTxt.GetComponent<Text>().text = 100.ToString();
				PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel")+1);
			}
			
			GetComponent<AudioSource>().PlayOneShot(levelCompleteClip);
			// The dialogue keeps appearing on each completion until its yes button stores RateUs
			// as 1.
			if(PlayerPrefs.GetInt("RateUs")==0)
			{
				RateUsDialogue.SetActive (true);
			}
			
			//If current level is less than total level level Complete dialog and next button is true
			if(PlayerPrefs.GetInt("Level") < 10)
			{
				levelComplete.SetActive(true);
				nextButton.SetActive(true);
			}			
			
			//Disable next button in last level 

			if(PlayerPrefs.GetInt("Level") == 10)
			{
				levelComplete.SetActive(true);
				nextButton.SetActive(false);
			}

		}
	}

	//MenuButtonFunction
	public void Menu()
	{
		loading.SetActive (true);
		Application.LoadLevel("Main Menu");
	}
 
	//Next Button Function
 	public void Next()
	{
		//If next level function is called increment current level by 
		if (PlayerPrefs.GetInt ("Level") < 10)
		{
			loading.SetActive (true);
			StartCoroutine("waitforNextLevel");
		}
	}

	//Restart Button Function
	public void Restart()
	{
		loading.SetActive (true);
		// Restart leaves Level unchanged, so the same scene is reloaded.
		StartCoroutine("waitforLevelLoad");
	}

	public void rateUsRateUsDialogueueYesBtn()
	{
		PlayerPrefs.SetInt ("RateUs", 1);
		RateUsDialogue.SetActive (false);
	}

	public void rateUsRateUsDialogueueNoBtn()
	{
		RateUsDialogue.SetActive (false);
	}
	IEnumerator waitforLevelLoad()
	{
		yield return new WaitForSeconds(2f); 
		AdmobAd.Instance().ShowInterstitialAd();
	Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
	AdsHandler.Instance.LoadAd ();
		StopCoroutine(waitforLevelLoad());
	}

	IEnumerator waitforNextLevel()
	{
		yield return new WaitForSeconds(2f); 
		// Level is raised before the scene name is built, so finishing Level 3 loads scene Level4,
		// and SetTiming there reads 4.
		PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level")+1);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("Level" + PlayerPrefs.GetInt ("Level"));
		AdsHandler.Instance.LoadAd ();
		StopCoroutine(waitforNextLevel());
	}
}
