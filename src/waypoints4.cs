/*
 * Drives a car around three chained waypoint paths. It takes its speed and pause state from
 * PlayerPrefs each frame, turns toward the current point, and stops when a forward ray hits a
 * listed obstacle. Trigger entries step through the path's children, and the final child switches
 * to the next path.
 */
using UnityEngine;

public class waypoints4 : MonoBehaviour {

	private int pathCounter = 0;
	public int waypoint3 = 0;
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
	
	void LateUpdate () 
	{
		speed = PlayerPrefs.GetFloat ("speed");
		fwd = transform.TransformDirection(transform.forward);
		// The index field waypoint3 must stay below target's childCount, or GetChild throws.
		temp = target.GetChild(waypoint3).transform;
		
		if (Physics.Raycast(transform.position + (Vector3.up * rayHeight), transform.forward, out hit,500f)) {
			// A match on any listed tag or name stops the car before the pause flag is checked.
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
		// After next0, next and next1 have each been finished in turn, the cycle restarts at
		// next0.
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
			this.waypoint3 = 0;
		}
		else
		{
			// Triggers tagged indi, sign or stopSign do not advance the index.
			if(col.collider.tag != "indi" && col.collider.tag != "sign" && col.collider.tag != "stopSign")
			{
				this.waypoint3++;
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
			// Stopping needs a Rigidbody for the drag change, and brake stores mass/0.25, so a
			// mass of 2 gives 8.
			brake = GetComponent<Rigidbody>().mass / 0.25f;
			GetComponent<Rigidbody>().drag = 5;
		}
		
	}
}
