/*
 * Runs the loading sequence: each call to SetAnimals enables the waypoint walker on the next
 * animal, and each walker calls SetAnimals back through its parent when it finishes, so animals
 * walk in one at a time. The count of started animals is compared with the Level value, which sets
 * how many animals a level needs. Once the two match, the three cage doors close and Delay hands
 * control to the player. BoardAnimals skips the walking by snapping every needed animal into its
 * cage, then forces the same closing step.
 */
using UnityEngine;
using System.Collections;

/*
 * This Script is attached to the Animals manager and calls SetAnimals after
 * every animal is Loaded
 */


public class AnimalController : MonoBehaviour {
	
	public GameObject[] Animals;
	
	int count = 0;

	public GameObject controls;
	public GameObject cameraControl;

	public GameObject [] cageDoors;
	public GameObject engine;
	public GameObject SkipButton;

	// Use this for initialization
	void Start () 
	{
		//Set the clip for camera far and load animal Loaded to 0 as no animal is Loaded
		cameraControl.GetComponent<Camera> ().farClipPlane = 150;
		// SetAnimals indexes Animals with this value, and each walker adds one to it when it
		// arrives, so it must be 0 before the first call.
		PlayerPrefs.SetInt ("AnimalLoaded", 0);
		SetAnimals ();
	}
	
	public void SetAnimals () 
	{

		//Checks if all the animals is Loaded
		if(PlayerPrefs.GetInt("Level") == count)
		{
			//closes the doors
			for(int i = 0 ; i<3;i++)
			{
				cageDoors[i].transform.animation.Play("CageDoorClose");
			}
			// Started by name, so the coroutine must keep the name Delay.
			StartCoroutine("Delay");

		}
		else 
		{
			// Load the animal
			Animals [PlayerPrefs.GetInt ("AnimalLoaded")].GetComponent<waypoint> ().enabled = true;
			count++;
			// With Level 10, starting the ninth animal makes count 9, which is set to 10 so the
			// next call closes the doors.
			if(count==9)
				count = PlayerPrefs.GetInt("Level");
			
		}
	}
	//Sets the animals at proper position and orientation inside the cage
	public void BoardAnimals()
	{
		for(int i = 0; i<PlayerPrefs.GetInt("Level");i++)
		{
			// Index i goes to cage i / 3 and slot i % 3, and the three blocks below hold the three
			// slot placements, so index 4 lands in cage 1 turned 180 degrees.
			if(i==0 || i==3 || i==6)
			{
				if(i==0)
					Animals[i].transform.parent = cageDoors[0].transform.parent.parent;
				if(i==3)
					Animals[i].transform.parent = cageDoors[1].transform.parent.parent;
				if(i==6)
					Animals[i].transform.parent = cageDoors[2].transform.parent.parent;
				
				Animals[i].transform.localPosition = new Vector3(0,1.4f,2.6f);
				Animals[i].transform.localRotation = Quaternion.Euler(0,0,0);
				Animals[i].transform.localScale = new Vector3(1.3f,1.7f,2.6f);
				Animals[i].GetComponent<BoxCollider>().enabled=false;
				Animals[i].GetComponent<Rigidbody>().isKinematic=true;
				Animals[i].transform.animation.Play("idle");
				Animals[i].GetComponent<waypoint>().enabled=false;
			}
			
			if(i==1 || i==4 || i==7)
			{
				if(i==1)
					Animals[i].transform.parent = cageDoors[0].transform.parent.parent;
				if(i==4)
					Animals[i].transform.parent = cageDoors[1].transform.parent.parent;
				if(i==7)
					Animals[i].transform.parent = cageDoors[2].transform.parent.parent;
				
				Animals[i].transform.localPosition = new Vector3(0,1.4f,-5);
				Animals[i].transform.localRotation = Quaternion.Euler(0,180,0);
				Animals[i].transform.localScale = new Vector3(1.3f,1.7f,2.55f);
				Animals[i].GetComponent<BoxCollider>().enabled=false;
				Animals[i].GetComponent<Rigidbody>().isKinematic=true;
				Animals[i].transform.animation.Play("idle");
				Animals[i].GetComponent<waypoint>().enabled=false;
			}
			
			if(i==2 || i==5 || i==8)
			{
				if(i==2)
					Animals[i].transform.parent = cageDoors[0].transform.parent.parent;
				if(i==5)
					Animals[i].transform.parent = cageDoors[1].transform.parent.parent;
				if(i==8)
					Animals[i].transform.parent = cageDoors[2].transform.parent.parent;
				
				Animals[i].transform.localPosition = new Vector3(0,1.4f,-1);
				Animals[i].transform.localRotation = Quaternion.Euler(0,90,0);
				Animals[i].transform.localScale = new Vector3(2.6f,1.7f,1.24f);
				Animals[i].GetComponent<BoxCollider>().enabled=false;
				Animals[i].GetComponent<Rigidbody>().isKinematic=true;
				Animals[i].transform.animation.Play("idle");
				Animals[i].GetComponent<waypoint>().enabled=false;
			}			
			
			
		
		}
		// Setting count to Level makes the following SetAnimals call take the door-closing branch.
		count = PlayerPrefs.GetInt("Level");
		SetAnimals ();
	}

	//This function switches the control to player after the doors are closed
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(0);
		engine.GetComponent<waypoints>().StartCoroutine("Signals");
		controls.SetActive (true);
		SkipButton.SetActive (false);
		GameObject.Find ("HudCamera").GetComponent<HudCamera> ().camera ();
		cameraControl.GetComponent<SmoothFollowCSharp> ().enabled = true;
		cameraControl.GetComponent<Animation> ().enabled = false;
	}
}
