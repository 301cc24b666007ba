/*
 * Moves one boss through a fixed sequence, one stage per step. It glides forward, screams, fires
 * three timed fans of seagull pairs from the leftSide and rightSide containers, releases a
 * ten-bird burst, then backs out and destroys itself. Bird headings are relative to the boss's own
 * yaw, and spawnTimer and spawnAngle carry over from one volley stage to the next.
 */
using UnityEngine;

public class BossScript : MonoBehaviour {
	//Declare Variables
	int stage = 0;
	/// <summary>
	/// Grows at 5 per second while the boss moves at 10 per second, so the 4.0 limit in stages 0
	/// and 7 comes after 0.8 seconds and 8 units; stage 0 resets it so stage 7 starts from zero.
	/// </summary>
	float distanceTravelled = 0.0f;
	float spawnTimer = 0.0f;
	float spawnAngle = 60.0f;
	private const float MAX_BIRD_SPEED = 0.4f;
	//Containers
	public GameObject leftSide;
	public GameObject rightSide;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch (stage) {
		case 0:
			distanceTravelled += 5.0f * Time.deltaTime;
			transform.position += transform.forward * 10.0f * Time.deltaTime;
			if (distanceTravelled >= 4.0f) {
				distanceTravelled = 0.0f;
				stage += 1;
			}
			break;
		case 1:
			// Requests the scream, then advances only once layer 0 reports the Scream state,
			// clearing the flag so it does not replay; stage 2 then waits for the state to end.
			GetComponent<Animator>().SetBool("Scream",true);
			if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scream")) {
				GetComponent<Animator>().SetBool("Scream",false);
				stage += 1;
			}
			break;
		case 2:
			if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scream") == false) {
				stage += 1;
			}
			break;
		case 3:
			spawnTimer -= Time.deltaTime;
			if (spawnTimer <= 0.0f) {
				GameObject newBird1 = (GameObject)Instantiate(Resources.Load("Seagull"),rightSide.transform.position,Quaternion.Euler(0,transform.rotation.eulerAngles.y + spawnAngle,0));
				newBird1.GetComponent<BirdScript>().birdSpeed = 0.5f;
				GameObject newBird2 = (GameObject)Instantiate(Resources.Load("Seagull"),leftSide.transform.position,Quaternion.Euler(0,transform.rotation.eulerAngles.y + spawnAngle,0));
				newBird2.GetComponent<BirdScript>().birdSpeed = 0.5f;
				// The angle runs 60, 53, 46 and on down, and reaches -45 after 15 pairs, about 4.5
				// seconds at 0.3 seconds per pair.
				spawnAngle -= 7.0f;
				spawnTimer = 0.3f;
				if (spawnAngle <= -45.0f) {
					stage += 1;
				}
			}
			break;
		// Starts from -45, where stage 3 left the angle, and rises 10 per pair: 11 pairs reach 65
		// and end the stage.
		case 4:
			spawnTimer -= Time.deltaTime;
			if (spawnTimer <= 0.0f) {
				GameObject newBird1 = (GameObject)Instantiate(Resources.Load("Seagull"),rightSide.transform.position,Quaternion.Euler(0,transform.rotation.eulerAngles.y + spawnAngle,0));
				newBird1.GetComponent<BirdScript>().birdSpeed = 0.5f;
				GameObject newBird2 = (GameObject)Instantiate(Resources.Load("Seagull"),leftSide.transform.position,Quaternion.Euler(0,transform.rotation.eulerAngles.y + spawnAngle,0));
				newBird2.GetComponent<BirdScript>().birdSpeed = 0.5f;
				spawnAngle += 10.0f;
				spawnTimer = 0.3f;
				if (spawnAngle >= 60.0f) {
					stage += 1;
				}
			}
			break;
		case 5:
			spawnTimer -= Time.deltaTime;
			if (spawnTimer <= 0.0f) {
				GameObject newBird1 = (GameObject)Instantiate(Resources.Load("Seagull"),rightSide.transform.position,Quaternion.Euler(0,transform.rotation.eulerAngles.y + spawnAngle,0));
				newBird1.GetComponent<BirdScript>().birdSpeed = 0.5f;
				// The left bird uses the negated angle, so the sides fan out as mirror images;
				// from 65, falling 10 per pair, 13 pairs reach -65.
				GameObject newBird2 = (GameObject)Instantiate(Resources.Load("Seagull"),leftSide.transform.position,Quaternion.Euler(0,transform.rotation.eulerAngles.y - spawnAngle,0));
				newBird2.GetComponent<BirdScript>().birdSpeed = 0.5f;
				spawnAngle -= 10.0f;
				spawnTimer = 0.3f;
				if (spawnAngle <= -60.0f) {
					stage += 1;
				}
			}
			break;
		case 6:
			for (int i = 0; i < 2; i++) {
				for (int j = 0; j < 5; j++) {
					// Five birds per side in one frame, at -60, -35, -10, 15 and 40 degrees from
					// the boss's heading.
					GameObject newBird = (GameObject)Instantiate(Resources.Load("Seagull"),(i==0?rightSide.transform.position:leftSide.transform.position),Quaternion.Euler(0,transform.rotation.eulerAngles.y - 60.0f + j*25,0));
					newBird.GetComponent<BirdScript>().birdSpeed = 0.5f;
				}
			}
			stage += 1;
			break;
		case 7:
			distanceTravelled += 5.0f * Time.deltaTime;
			transform.position -= transform.forward * 10.0f * Time.deltaTime;
			if (distanceTravelled >= 4.0f) {
				Destroy(gameObject);
			}
			break;
		}
	}
}
