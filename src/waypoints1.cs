/*
 * Moves a car through three chained waypoint paths, turning toward the current child point and
 * driving forward unless a forward ray hits a blocking object. Speed and pause state come from
 * PlayerPrefs each frame. A physical collision with a stop sign ends the game as a crash.
 */
using UnityEngine;

public class waypoints1 : MonoBehaviour {

	private int pathCounter = 0;
	public int waypoint1 = 0;
	private Transform target;
	public Transform next0;
	public Transform next;
	public Transform next1;
	public float speed = 2.0f;
	public float brake;
	public Quaternion rotation;
	public Transform temp;

	RaycastHit hit;

	float rayHeight = 0.3f;

	public Vector3 fwd;


	void Awake()
	{
		target = next0;
	}

	/// <summary>
	/// A collision callback fires only for non-trigger colliders with a Rigidbody on at least one
	/// side.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if(col.collider.tag == "stopSign")
		{
			PlayerPrefs.SetString("GameOver","Crash");
			Application.LoadLevel("Game Over");
		} 
	}

	void LateUpdate () 
	{
		speed = PlayerPrefs.GetFloat ("speed");
		fwd = transform.TransformDirection(transform.forward);
		// waypoint1 must stay below target's childCount, or GetChild throws.
		temp = target.GetChild(waypoint1).transform;
		
		// Blocking tags and names stop the car regardless of "pausemenu"; otherwise it moves only
		// while that key is 0.
		if (Physics.Raycast(transform.position + (Vector3.up * rayHeight), transform.forward, out hit,500f)) {
			if (hit.collider.tag == "Collider" || hit.collider.tag == "Traffic" || hit.collider.tag == "truck" || hit.collider.tag == "back" || hit.collider.name == "polySurface5" || hit.collider.name == "polySurface26" || hit.collider.name == "polySurface6" || hit.collider.name == "apolySurface27" ) {
				Debug.Log(hit.collider.gameObject.name);
				move (false);
			} else if(PlayerPrefs.GetInt("pausemenu") == 0){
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
		// Entering a path's last child picks next, then next1, then next0 again, and restarts the
		// point index at 0.
		if(col.collider.gameObject == target.GetChild(target.childCount-1).gameObject)
		{
			this.pathCounter++;
			if(this.pathCounter == 1)
			{
				target = next;
			}
			else if(this.pathCounter == 2)
			{
				target = next1;
			}
			else
			{
				target = next0;
				this.pathCounter = 0;
			}
			this.waypoint1 = 0;
		}
		else
		{
			// Every other trigger advances the index, including one tagged stopSign.
			if(col.collider.tag != "indi" && col.collider.tag != "sign")
			{
				this.waypoint1++;
			}
		}
	}

	void move(bool move)
	{
		
		if(move == true)
		{
			rotation = Quaternion.LookRotation(temp.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation , Time.deltaTime * 5.0f);
			transform.Translate(0,0, speed * Time.deltaTime);
		}
		else
		{
			// Stopping relies on skipping the translation and raising drag to 5; brake just stores
			// mass/0.25.
			brake = GetComponent<Rigidbody>().mass / 0.25f;
			GetComponent<Rigidbody>().drag = 5;
		}
		
	}
}
