using UnityEngine;

// The sole purpose is to get the level No on which the Level Selection button is clicked.
// this script is attached on the parent class of LevelSelection Button, because we don't want to render a separate 
// camera for the UI(Selection Button).

public class LevelSelectionButton : MonoBehaviour {

	public GameObject maincamera;
	private LevelSelection levelSelectionObj; 

	// Use this for initialization
	void Start () 
	{
		// maincamera must carry the LevelSelection component.
		levelSelectionObj = maincamera.GetComponent<LevelSelection>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	// this will get the name of the button object
	public void GetName()
	{
		// The object name must end in the level number, e.g. "Level7".
		levelSelectionObj.LoadLevel(this.gameObject.name);
	}
}
