/*
 * Steers the object through its Rigidbody velocity from the Horizontal and Vertical axes while
 * controlsEnabled is set, and adds a one-off random nudge when triggerDirection is raised.
 * Touching a Bird-tagged collider ends the game, and afterwards the object follows that bird every
 * frame.
 */
using UnityEngine;

public class Controls : MonoBehaviour {
	//Declare Variables
	public bool triggerDirection = false;
	public bool controlsEnabled = false;
	public EnvironmentControls environmentScript;
	public GameObject birdObject;
	
	//Constants
	private const float MAX_SPEED = 40.0f;
	private const float NUDGE_SPEED = 10.0f;
	private const float CONTROL_SPEED = 20.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (controlsEnabled) {
			Vector3 velocity = gameObject.GetComponent<Rigidbody>().velocity;
			velocity += new Vector3(Input.GetAxis("Horizontal") * CONTROL_SPEED * Time.deltaTime,0.0f,Input.GetAxis("Vertical") * CONTROL_SPEED * Time.deltaTime);
			// Caps each axis at ±40 and zeroes y; with an axis held at 1 and 0.02-second frames, x
			// gains 0.4 per frame and reaches the cap after 2 seconds.
			velocity = new Vector3(Mathf.Clamp(velocity.x,-1*MAX_SPEED,MAX_SPEED),0.0f,Mathf.Clamp(velocity.z,-1*MAX_SPEED,MAX_SPEED));
			if (triggerDirection == true) {
				triggerDirection = false;
				Random.seed = (int)(Time.realtimeSinceStartup * 1000.0f);
				float randomOneX = Random.Range(-1.0f,1.0f);
				float randomOneY = Random.Range(-1.0f,1.0f);
				velocity += new Vector3(randomOneX * NUDGE_SPEED,0.0f,randomOneY * NUDGE_SPEED);
			}
			gameObject.GetComponent<Rigidbody>().velocity = velocity;
		}
		else if (birdObject!=null) {
			transform.position = birdObject.transform.position;
		}
	}
	
	void OnTriggerEnter(Collider collide) {
		if (collide.tag == "Bird") {
			controlsEnabled = false;
			environmentScript.gameOver = true;
			birdObject = collide.gameObject;
		}
	}
}
