/*
 * Drives the in-level HUD: a countdown set from the level number, a throttle slider that nudges a
 * speed value kept in PlayerPrefs, a handbrake, a horn with a cooldown, and pause, sound and
 * camera preset buttons. Speed lives in the speed float, so other scripts can read the same value,
 * and the remaining seconds are written to Time every frame for the game-over screen. Running out
 * of time stores TimeUp and loads the game-over scene. The scene-changing buttons restore
 * Time.timeScale to 1 first, because pausing sets it to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class HudCamera : MonoBehaviour {
	
	public Slider throttle;

	private bool IsThrottleTouched = false;

	float throttlevalue;
	public GameObject Engine;
	bool handBrakePressed;
	public GameObject horn;
	public GameObject pauseMenu;
	public GameObject loading;
	public Text speed;
	public Text time;
	public Button brake;
	public Sprite pressedBrake;
	public GameObject[] Animals;
	float mytime;
	public GameObject mainCamera;
	[HideInInspector]
	public SmoothFollowCSharp cameraScript;
	/// <summary>
	/// Last speed the throttle step moved to; starts at 1.
	/// </summary>
	float currentSpeedValue=1;
	bool hornPressed=true;
	public GameObject target;

	bool isPause;
	int gameTime;
	public GameObject volumeOn;
	public GameObject volumeOff;
	public GameObject transparentScreen;
	/// <summary>
	/// Next camera preset to apply, from 1 to 5.
	/// </summary>
	int cameraPosition=1;

	void Awake()
	{
		SetTiming ();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	void Start () 
	{
		if (AudioListener.volume == 0) 
		{
			volumeOn.SetActive(false);
			volumeOff.SetActive(true);
		}
		if (AudioListener.volume == 1) 
		{
			volumeOn.SetActive(true);
			volumeOff.SetActive(false);
		}

		cameraScript = mainCamera.GetComponent<SmoothFollowCSharp>();

	}

	//Update Throttle Function
	void Update () 
	{
		throttlevalue = throttle.value;
		speed.GetComponent<Text>().text = System.Convert.ToString((int)PlayerPrefs.GetFloat ("speed")) + " mph";
		time.GetComponent<Text> ().text = (int)mytime + " sec";
		//if mytime is less or equal to 0 gameOver
		if ((int)mytime <= 0)
		{
			PlayerPrefs.SetString("GameOver", "TimeUp");
			Application.LoadLevel("Game Over");
			
		}
		//If pause is inactive run this code block
		if (!isPause)
		{
			// While paused Time.timeScale is 0, so deltaTime is 0 too; the flag also skips the
			// throttle and brake steps.
			mytime -= Time.deltaTime;
			//If throttle is touched Increase or decrease the truck speed
			if (IsThrottleTouched)
			{
				// Each frame speed moves 0.01 toward the slider value, so with slider 30 and speed
				// 29.99 it rises to 30.00. At equality the first branch runs, so speed steps up
				// again and then back. The step is per frame, so its rate follows the frame rate.
				if (throttlevalue >= currentSpeedValue)
				{
					PlayerPrefs.SetFloat("speed", PlayerPrefs.GetFloat("speed") + 0.01f);
					currentSpeedValue = PlayerPrefs.GetFloat("speed");
					Engine.GetComponent<AudioSource>().pitch+=0.0005f;
				}
				else if (throttlevalue <= currentSpeedValue)
				{
					PlayerPrefs.SetFloat("speed", PlayerPrefs.GetFloat("speed") - 0.01f);
					currentSpeedValue = PlayerPrefs.GetFloat("speed");
					Engine.GetComponent<AudioSource>().pitch-=0.0005f;
				}
			}

			//If handbreak is pressed
			if (handBrakePressed)
			{
				//check if truck speed is greater than 0 if yes, brake the truck
				if (PlayerPrefs.GetFloat("speed") > 0)
				{
					throttle.value = 0;
					brake.image.overrideSprite = pressedBrake;
					PlayerPrefs.SetFloat("speed",PlayerPrefs.GetFloat("speed")-0.03f);
					currentSpeedValue = PlayerPrefs.GetFloat("speed");
					Engine.GetComponent<AudioSource>().pitch-=0.0015f;
				}
				//else  stop applying handBreak 
				else
				{
					handBrakePressed = false;
					brake.image.overrideSprite = null;
				}
			}
		}
		//Set the timing in playerprefs so it can be acceseed after gameover screen
		PlayerPrefs.SetInt ("Time", (int)mytime);
	}

	//Accelerate process
	public void OnThrottleUp()
	{
		IsThrottleTouched = true;
	}

	public void HandBreak()
	{
		handBrakePressed = true;
	}

	//Horn Button Function
	public  void Horn()
	{
		if (hornPressed)
		{
			horn.GetComponent<AudioSource> ().Play();
			hornPressed = false;
			// Horn stays blocked until Delay resets hornPressed eight seconds later; that wait
			// runs on scaled time, so it stalls while paused.
			StartCoroutine("Delay");
		}
	}

	//Pause Button Function
	public  void Pause()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
		Time.timeScale = 0;
		isPause = true;
		transparentScreen.SetActive(true);
		pauseMenu.SetActive(true);
	}

	//Home Button Function
	public void Home()
	{
		Time.timeScale = 1;
		loading.SetActive (true);
		Application.LoadLevel ("Main Menu");
	}

	//Restart Button Function
	public void Restart()
	{
		// Resetting timeScale here is needed because wait uses WaitForSeconds, which would not
		// finish at timeScale 0.
		Time.timeScale = 1;
		loading.SetActive (true); 
		StartCoroutine("wait");
	}

	//Resume Button Function
	public void Resume()
	{
		Time.timeScale = 1;
		isPause = false;
		transparentScreen.SetActive(false);
		pauseMenu.SetActive(false);
	}
	
	//Camera Button Function
	public void camera()
	{

		// Each call applies one preset and moves to the next, wrapping after 5, so five calls
		// bring back the starting view.
		switch (cameraPosition)
		{
		case 1:

			target.transform.localRotation = Quaternion.Euler (0, 0, 0);
			cameraScript.distance = 20;
			cameraScript.height = 5;
			cameraPosition ++;
			break;
			
		case 2:
			target.transform.localRotation = Quaternion.Euler (0, 20, 0);
			cameraScript.distance = 15;
			cameraScript.height = 1;
			cameraPosition ++;
			break;
		case 3:
			target.transform.localRotation = Quaternion.Euler (0, 330, 0);
			cameraScript.distance = 20;
			cameraScript.height = 2;
			cameraPosition++;
			break;
			
		case 4 :
			target.transform.localRotation = Quaternion.Euler (0, 30, 0);
			cameraScript.distance = 6;
			cameraScript.height = 0.5f;
			cameraPosition++;
			break;
		case 5 :
			target.transform.localRotation = Quaternion.Euler (0, 0, 0);
			cameraScript.distance = 1;
			cameraScript.height = 0;
			cameraPosition = 1;
			break;
		}
	}

	//SoundOn Button Function
	public void SoundOn()
	{
		// Mutes audio; Start shows the matching icon only when the volume is exactly 0 or 1.
		AudioListener.volume = 0;
		volumeOn.SetActive (false);
		volumeOff.SetActive (true);
	}
	//SoundOff Button Function
	public void SoundOff()
	{
		AudioListener.volume = 1;
		volumeOn.SetActive (true);
		volumeOff.SetActive (false);
	}

	//Time pressent in PlayerPrefs depends on the level
	public void SetTiming()
	{
		// Levels 1 to 7 get 500 seconds and 8 to 10 get 700; any other value leaves mytime at 0,
		// so the first Update ends the level as TimeUp.
		switch(PlayerPrefs.GetInt("Level")) 
		{
		case 1:
			mytime = 500;
			print("loaded");
			break;
		case 2:
			mytime = 500;
			break;
		case 3:
			mytime = 500;
			break;
		case 4:
			mytime = 500;
			break;
		case 5:
			mytime = 500;
			break;
		case 6:
			mytime = 500;
			break;
		case 7:
			mytime = 500;
			break;
		case 8:
			mytime = 700;
			break;
		case 9:
			mytime = 700;
			break;
		case 10:
			mytime = 700;
			break;
		}
	}

	//delays the Horn
	IEnumerator Delay()
	{
		yield return new WaitForSeconds (8);
		hornPressed = true;
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(2f);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
		AdsHandler.Instance.LoadAd ();
		StopCoroutine(wait());
	}
}
