/*
 * Walks an animal through its target waypoints one at a time, turning toward the current one and
 * moving forward each frame. Reaching a waypoint trigger hides it and reveals the next. After the
 * last one the animal stops, is counted in AnimalLoaded, tells the AnimalController on its parent
 * to start the next animal, moves under a train cage chosen by its name, and disables itself.
 */
using UnityEngine;

public class waypoint : MonoBehaviour {

	//waypoint Script attached to the Animals, it gets the  current waypoint and sets navigation for it

	public float speed;
	public int wayPoint;
	public Transform[] target;
	public float brake;
	public Quaternion rotation;
	public Transform temp;
	RaycastHit hit;
	public Vector3 fwd ;
	public GameObject[] trainCages;
	public bool OnTrain;

	// Use this for initialization
	void Start () 
	{
		this.gameObject.transform.animation.Play ("walk");

	}

	// Update is called once per frame
	void Update () 
	{
		fwd = transform.TransformDirection(transform.forward);

		temp=target[wayPoint];

		if(Physics.Raycast(this.transform.position + (Vector3.up*0.3f) ,this.transform.forward,out hit,20))
		{
			move(true);
		}
		else
		{
			move(true);
		}
	}
	
	//check if the waypoint is reached or not
	void OnTriggerEnter()
	{
		target[wayPoint].gameObject.SetActive(false);
		wayPoint++;
		if(wayPoint == target.Length)
		{
			gameObject.GetComponent<BoxCollider>().enabled=false;
			gameObject.GetComponent<Rigidbody>().isKinematic=true;
			gameObject.transform.animation.Play("idle");
			PlayerPrefs.SetInt("AnimalLoaded", PlayerPrefs.GetInt("AnimalLoaded")+1);
			// This must run before the reparenting below, while the parent is still the object
			// holding AnimalController.
			transform.parent.GetComponent<AnimalController>().SetAnimals();
			if(name=="ELEPHANT" || name=="LION" || name=="FOX")
			{gameObject.transform.parent=trainCages[0].transform;}
			                                                         
			if(name=="RHINOCEROS" || name=="ZEBRA" || name=="GOAT")
			{gameObject.transform.parent=trainCages[1].transform;}
			                                                         
			if(name=="HIPPOPOTAMUS" || name=="BEAR" || name=="STANDARD_WOLF")
			{gameObject.transform.parent=trainCages[2].transform;}

			wayPoint = 0;
			this.gameObject.GetComponent<waypoint>().enabled=false;

		}
		// After the reset this reactivates target[0], ready for another run.
		target[wayPoint].gameObject.SetActive (true);
	}

	public void checkLevels()
	{
		if(PlayerPrefs.GetInt("Level")==1)
		{}	
	}
	void move(bool move) 
	{
		if (move) 
			{
			rotation = Quaternion.LookRotation (temp.position - transform.position);
			// Turning is eased by Slerp at twice deltaTime per frame while the animal moves along
			// its local forward axis, so paths curve rather than snap.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 2.0f);
			transform.Translate (0, 0, speed * Time.deltaTime);
			}
	}


}
