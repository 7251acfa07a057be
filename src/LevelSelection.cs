using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public GameObject[] Levels;
	public Button[] levelButton;
	public int levelNum = 1; 
	public GameObject backButton;
	public GameObject loading;
	public int pageNo;
	RaycastHit hit ;
	Ray myRay ;
	int unlockLevelNum;
	public bool adColonyAdShow = false;


	void Start () 
	{
		GoogleAnalytics.instance.LogScreen ("Level Selection");
		//Sets the Level Unlocked
		if(PlayerPrefs.GetInt("UnlockedLevel") == 0){
			PlayerPrefs.SetInt("UnlockedLevel",1);
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}else{
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}
		//Sets the Pages
		pageNo = 1;
		levelNum = 1;
		unlockLevels (unlockLevelNum);
		setLevelDefault();
	}

	void Update () 
	{
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Buttons are hit by raycast against their colliders and trigger on mouse-up only.
		if(Physics.Raycast(myRay,out hit) && Input.GetMouseButtonUp(0))
			buttonUpFunction(hit);
		
	}

	void buttonUpFunction(RaycastHit mhit)
	{
		//IF any level is pressed
		for(int i = 0; i< levelButton.Length; i++)
		{
			// Button i opens level i+1.
			if (mhit.collider.gameObject == levelButton [i].gameObject) 
			{
				//Set default any previous level is still opened
				setLevelDefault();
				//Get the level number base on button pressed
				levelNum=i+1;
				Debug.Log("Level Number "+levelNum +" is Clicked " );
				PlayerPrefs.SetInt("Level",levelNum);
				nextButtonFunction();
			}
		}
		//If Back button is pressed
		if(mhit.collider.gameObject == backButton.gameObject)
		{
			Application.LoadLevel("Main Menu");
		}
	}

	//Function if any level is pressed
	void nextButtonFunction()
	{
		Debug.Log ("unlocked Level No = " + unlockLevelNum + " LevelNum = " + levelNum);
		//if unlocked Level is greater than or equal to selected Level load the screen
		if (unlockLevelNum >= levelNum)
		{
			loading.SetActive(true);
			Application.LoadLevel("Level" + levelNum);
		}
		else
		{
			// no-op
		}
	}

	void unlockLevels(int num)
	{
		//Hide the lock on every unlocked level
		for (int i = 0; i < num && i < levelButton.Length; i++)
		{
			// Child 0 is taken to be the lock icon.
			levelButton [i].transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	void setLevelDefault()
	{
		//Level Bydefault load in level01
		PlayerPrefs.SetInt ("Level",1);
		//Set Level back to default
		for (int i = 0; i < levelButton.Length; i++)
		{
			levelButton [i].transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}
	public void LoadLevel(string levelName)
	{
		//If button is pressed
		//get level name and convert it into number
		setLevelDefault();
		Debug.Log ("Level name" + levelName );
		string lName ;
		// Names longer than 6 characters use the last two characters, others the last one; e.g.
		// "Level10" gives 10 and "Level3" gives 3. int.Parse throws if those characters are not
		// digits.
		if (levelName.Length > 6) 
		{
			lName  = string.Empty + levelName [levelName.Length - 2] + levelName [levelName.Length - 1];
		} 
		else 
		{
			 lName = string.Empty + levelName [levelName.Length - 1];
		}
		levelNum = int.Parse (lName); 
		Debug.Log ("Level Number " + levelNum + " is Clicked " );
		PlayerPrefs.SetInt ("Level", levelNum);
		
		nextButtonFunction ();

	}

	public void OkButtonClick()
	{
	
		}

	//backbuttonfunction
	public void BackButton()
	{
		
		Application.LoadLevel("Main Menu"); 
	}
}
