/*
 * Drives a car along three chained waypoint paths. Each frame it turns toward the current child
 * point and moves forward unless a forward ray hits a blocking object. Speed and the pause state
 * are read from PlayerPrefs every frame, through the "speed" and "pausemenu" keys. Trigger
 * contacts advance the point index and can end the level: a stop sign or a lit indicator counts as
 * a crash, and lingering at a StopPoint completes the level after five seconds. A coroutine also
 * switches banks of lights every fifteen seconds.
 */
using UnityEngine;
using System.Collections;

public class waypoints : MonoBehaviour {

	private int pathCounter = 0;
	public int waypoint = 0;
	private Transform target;
	public Transform next0;
	public Transform next;
	public Transform next1;
	public float speed = 2.0f;
	public float brake;
	public Quaternion rotation;
	public Transform temp;
	public GameObject[] signals;

	RaycastHit hit;

	float rayHeight = 0.3f;

	public Vector3 fwd;
	int nextSignal = 0;

	void Awake()
	{
				
		target = next0;
		// LateUpdate reloads speed from this key every frame, so the car stays still until a
		// nonzero value is stored under "speed".
		PlayerPrefs.SetFloat("speed",0);
	
	}

	void  Start ()
	{


	
	}

	// moving car
	void LateUpdate () 
	{
		speed = PlayerPrefs.GetFloat ("speed");
		fwd = transform.TransformDirection(transform.forward);
		// waypoint indexes the children of target and must stay below its childCount, or GetChild
		// throws.
		temp = target.GetChild(waypoint).transform;
		// The ray starts 0.3 units above the pivot and reaches 500 units. A blocking hit stops the
		// car even when paused, while driving on happens only when "pausemenu" is 0.
		if (Physics.Raycast(transform.position + (Vector3.up * rayHeight), transform.forward, out hit,500f))  
		{
			if (hit.collider.tag == "Collider" || hit.collider.tag == "Traffic" || hit.collider.tag == "truck" || hit.collider.tag == "back" || hit.collider.name == "polySurface5" || hit.collider.name == "polySurface26" || hit.collider.name == "polySurface6" || hit.collider.name == "apolySurface27" ) 
			{
				Debug.Log(hit.collider.gameObject.name);
				move (false);
			} 
			else if(PlayerPrefs.GetInt("pausemenu") == 0)
			{
				move (true);
			}
			else
			{
			}
		} 
		else if(PlayerPrefs.GetInt("pausemenu") == 0)
		{
			move (true);
		}
		else
		{
		}
	}
	
	void OnTriggerEnter(Collider col)
	{

		if (col.collider.tag == "sign") 
		{
			col.collider.gameObject.transform.GetChild(0).transform.animation.Play("stopSignAnimation");
			col.collider.gameObject.transform.GetChild(0).transform.animation["stopSignAnimation"].speed = 0.6f;
		}

		if (col.collider.tag == "stopSign")
		{

			PlayerPrefs.SetString("GameOver","Crash");
			Application.LoadLevel("Game Over");

		}

		if (col.collider.tag == "indi")
		{
			// An indicator counts as a crash only while the Light on its second child is enabled.
			if(col.transform.GetChild(1).GetComponent<Light>().enabled == true)
			{
				PlayerPrefs.SetString("GameOver","Crash");
				Application.LoadLevel("Game Over");
			}
		}

	// Entering the last child of a path switches paths: counter 1 picks next, 2 picks next1, and 3
	// returns to next0, clears "point" and restarts the count. The three paths therefore loop.
	if(col.collider.gameObject == target.GetChild(target.childCount - 1).gameObject)
	{
			pathCounter++;
			if(pathCounter == 1)
			{
				target = next;
			}
			else if(pathCounter == 2)
			{
				target = next1;
			}
			else
			{
				target = next0;
				PlayerPrefs.SetInt("point",0);
				pathCounter = 0;
			}
			waypoint = 0;
		}
		else
		{
			// Any other trigger outside these three tags advances the index by one, whether or not
			// it is the current point.
			if(col.collider.tag != "indi" && col.collider.tag != "sign" && col.collider.tag != "stopSign")
			{
				waypoint++;
			}
		}

	}
	// If any vehicle come closer to stop sign
	void OnTriggerStay(Collider other)
	{
		if (other.collider.name == "StopPoint") 
		{
			// A new Delay starts on every physics step spent inside the StopPoint, and the first
			// one to finish loads the scene.
			StartCoroutine("Delay");
		}
	}

	// Revert back to stop sign when car exit
	void OnTriggerExit(Collider col)
	{ 
		
		
		if(col.collider.tag == "sign")
		{
			col.collider.gameObject.transform.GetChild(0).transform.animation.Play("stopSignAnimation 1");
			col.collider.gameObject.transform.GetChild(0).transform.animation["stopSignAnimation 1"].speed = 0.6f;

		}
	}

	//********************************************
	// ans car moves and stops
	void move(bool move)
	{

		if(move == true)
		{
			// A Slerp factor of deltaTime*5 turns about 0.08 of the remaining angle per frame at
			// 60 frames per second. The car then moves speed*deltaTime along its own forward axis.
			rotation = Quaternion.LookRotation(temp.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation , Time.deltaTime * 5.0f);
			transform.Translate(0,0, speed * Time.deltaTime);
		}
		else
		{
			// Skipping the translation is what stops the car. brake only stores mass/0.25 (a mass
			// of 1000 gives 4000), and drag is raised to 5; both need a Rigidbody.
			brake = GetComponent<Rigidbody>().mass / 0.25f;
			GetComponent<Rigidbody>().drag = 5;
		}
		
	}

	//**********************************************
	// if level completion delay on stopSign
	IEnumerator Delay()
	{
		
		yield return new WaitForSeconds (5);
		
		PlayerPrefs.SetString ("GameOver", "LevelComplete");
		Application.LoadLevel ("Game Over");
	}
	//*********************************************
	// traffic lights transition
	IEnumerator Signals()
	{
		// nextSignal flips after each of the seven entries, so neighbouring signals show opposite
		// states. Because seven is odd, it ends flipped, so every signal swaps on the next pass.
		// signals needs seven entries, each with four lit children.
		for(int j=0; j<7; j++)
		{
			
			if(nextSignal==1)
			{
				signals[j].transform.GetChild (0).GetComponent<Light> ().enabled = true;
				signals[j].transform.GetChild (1).GetComponent<Light> ().enabled = true;
				signals[j].transform.GetChild (2).GetComponent<Light> ().enabled = false;
				signals[j].transform.GetChild (3).GetComponent<Light> ().enabled = false;
				nextSignal=0;
			}
			else if(nextSignal == 0)
			{
				signals[j].transform.GetChild (0).GetComponent<Light> ().enabled = false;
				signals[j].transform.GetChild (1).GetComponent<Light> ().enabled = false;
				signals[j].transform.GetChild (2).GetComponent<Light> ().enabled = true;
				signals[j].transform.GetChild (3).GetComponent<Light> ().enabled = true;
				nextSignal=1;
			}
			
		}
		
		yield return new WaitForSeconds(15);
		
		StartCoroutine("Signals");
		
	}
}
