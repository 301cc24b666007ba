/*
 * Runs a play session: a countdown, then a score timer and spawns of seagulls, flying squirrels
 * and bosses whose intervals shrink as stage rises, then a game-over screen that keeps the best
 * score in PlayerPrefs. Controls ends a session by setting gameOver. This class starts one by
 * setting controlsEnabled on it. RestartGame resets every timer and stage so the countdown runs
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvironmentControls : MonoBehaviour {
	//Declare Variables
	float startTimer = 3.999f;
	float scoreTimer = 0.0f;
	float birdTimer = 0.0f;
	float timeBetweenBirds = 1.5f;
	float squirrelTimer = 0.0f;
	float timeBetweenSquirrels = 1.5f;
	float bossTimer = 0.0f;
	float timeBetweenBoss = 18.0f;
	/// <summary>
	/// Stage 0 spawns only seagulls, 1 only squirrels, 2 both, 3 only bosses, and 4, the last, all
	/// three.
	/// </summary>
	int stage = 0;
	bool gameStarted = false;
	public bool gameOver = false;
	//Containers
	public Text txtScore;
	public Text txtStart;
	public Text txtHighscore;
	public GameObject btnRestart;
	public Controls controlsScript;
	
	//Constants
	private const float MAX_BIRD_SPEED = 0.4f;
	
	//Functions
	public void QuitGame() {
		Application.Quit();
	}
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey("Highscore") == false) {
			PlayerPrefs.SetFloat("Highscore",0.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gameStarted == true && gameOver == false) {
			scoreTimer += Time.deltaTime;
			birdTimer -= Time.deltaTime;
			squirrelTimer -= Time.deltaTime;
			bossTimer -= Time.deltaTime;
			//Boss Bird logic
			if (stage > 2 && bossTimer <= 0) {
				// At stage 3 timeBetweenBoss is first 18, so a boss spawns and the gap becomes 16.
				// Eighteen seconds later, 16 < 18 only arms a 16-second wait and moves to stage 4,
				// with no spawn.
				if (stage == 3 && timeBetweenBoss < 18.0f) {
					bossTimer = timeBetweenBoss;
					stage += 1;
				}
				else {
					SpawnBoss();
					bossTimer = timeBetweenBoss;
					// Gaps then run 14, 12, 10, 8, 6 and stay at 5 seconds.
					timeBetweenBoss -= 2.0f;
					if (timeBetweenBoss < 5.0f) {
						timeBetweenBoss = 5.0f;
					}
				}
			}
			//Squirrel bird logic
			if (stage > 0 && stage != 3 && squirrelTimer <= 0) {
				SpawnSquirrel();
				squirrelTimer = timeBetweenSquirrels;
				// From 1.5, the 12th spawn drops the interval below 0.7; before stage 3 that
				// advances stage and restores 1.5, later it holds at 0.7.
				timeBetweenSquirrels -= 0.07f;
				if (timeBetweenSquirrels < 0.7f) {
					if (stage < 3) {
						stage += 1;
						timeBetweenSquirrels = 1.5f;
					}
					else {
						timeBetweenSquirrels = 0.7f;
					}
				}
			}
			//Spawning seagulls
			if (stage != 1 && stage != 3 && birdTimer <= 0) {
				SpawnBird();
				birdTimer = timeBetweenBirds;
				timeBetweenBirds -= 0.07f;
				if (timeBetweenBirds < 0.7f) {
					if (stage < 3) {
						stage += 1;
						timeBetweenBirds = 1.5f;
					}
					else {
						timeBetweenBirds = 0.7f;
					}
				}
			}
		}
		else if (gameStarted == false && gameOver == false) {
			startTimer -= Time.deltaTime;
			txtStart.text = ((int)startTimer).ToString();
			// Truncation shows 3, 2 and 1, and play begins once startTimer drops below 1.
			if ((int)startTimer < 1) {
				gameStarted = true;
				txtStart.enabled = false;
				controlsScript.controlsEnabled = true;
			}
		}
		else {
			// Runs every frame after gameOver, so the saved high score is rechecked while the
			// score stays frozen.
			btnRestart.SetActive(true);
			if (PlayerPrefs.GetFloat("Highscore") < scoreTimer) {
				PlayerPrefs.SetFloat("Highscore",scoreTimer);
			}
			txtHighscore.enabled = true;
			txtHighscore.text = "Current Highscore: " + PlayerPrefs.GetFloat("Highscore").ToString("F2");
		}
		txtScore.text = "Score: " + scoreTimer.ToString("F2");
	}
	
	public void RestartGame() {
		// Clearing birdObject stops the follow; controls return only when the countdown ends
		// again.
		controlsScript.controlsEnabled = false;
		controlsScript.birdObject = null;
		controlsScript.gameObject.transform.position = new Vector3(0.176f,0.256f,-0.49f);
		btnRestart.SetActive(false);
		txtStart.enabled = true;
		txtHighscore.enabled = false;
		gameStarted = false;
		gameOver = false;
		startTimer = 3.999f;
		birdTimer = 0.0f;
		timeBetweenBirds = 1.5f;
		squirrelTimer = 0.0f;
		timeBetweenSquirrels = 1.5f;
		bossTimer = 0.0f;
		timeBetweenBoss = 18.0f;
		stage = 0;
		scoreTimer = 0.0f;
	}
	
	public void SpawnBird() {
		// Integer Random.Range excludes its upper bound, so spawnSide picks one of four edges.
		int spawnSide = Random.Range(1,5);
		Vector3 spawnSpot;
		switch (spawnSide) {
		case 1:
			spawnSpot = new Vector3(-22.0f,1.5f,Random.Range(-12.0f,12.0f));
			break;
		case 2:
			spawnSpot = new Vector3(Random.Range(-20.0f,20.0f),1.5f,-14.0f);
			break;
		case 3:
			spawnSpot = new Vector3(22.0f,1.5f,Random.Range(-12.0f,12.0f));
			break;
		case 4:
			spawnSpot = new Vector3(Random.Range(-20.0f,20.0f),1.5f,14.0f);
			break;
		default:
			spawnSpot = new Vector3(Random.Range(-20.0f,20.0f),1.5f,14.0f);
			break;
		}
		Debug.Log(spawnSpot + " " + Vector3.Angle(Vector3.forward, controlsScript.gameObject.transform.position-spawnSpot) + " " + Vector3.Cross(Vector3.forward, controlsScript.gameObject.transform.position-spawnSpot).y);
		// Vector3.Angle is unsigned, and the cross product's y, equal to the target direction's x,
		// sets the sign: from (22, 1.5, 0) toward the origin this gives 90 and -22, so a yaw of
		// -90, plus up to 10 degrees of jitter.
		GameObject newBird = (GameObject)Instantiate(Resources.Load("Seagull"),spawnSpot,Quaternion.Euler(new Vector3(0,Vector3.Angle(Vector3.forward, controlsScript.gameObject.transform.position-spawnSpot)*(Vector3.Cross(Vector3.forward, controlsScript.gameObject.transform.position-spawnSpot).y<0.0f?-1.0f:1.0f) + Random.Range(-10.0f,10.0f),0)));
		newBird.GetComponent<BirdScript>().birdSpeed = Random.Range(0.3f,MAX_BIRD_SPEED);
	}
	
	public void SpawnSquirrel() {
		int spawnSide = Random.Range(1,5);
		Vector3 spawnSpot;
		switch (spawnSide) {
		case 1:
			spawnSpot = new Vector3(-22.0f,1.5f,Random.Range(-12.0f,12.0f));
			break;
		case 2:
			spawnSpot = new Vector3(Random.Range(-20.0f,20.0f),1.5f,-14.0f);
			break;
		case 3:
			spawnSpot = new Vector3(22.0f,1.5f,Random.Range(-12.0f,12.0f));
			break;
		case 4:
			spawnSpot = new Vector3(Random.Range(-20.0f,20.0f),1.5f,14.0f);
			break;
		default:
			spawnSpot = new Vector3(Random.Range(-20.0f,20.0f),1.5f,14.0f);
			break;
		}
		GameObject newBird = (GameObject)Instantiate(Resources.Load("FlyingSquirrel"),spawnSpot,Quaternion.Euler(new Vector3(0,Vector3.Angle(Vector3.forward, controlsScript.gameObject.transform.position-spawnSpot)*(Vector3.Cross(Vector3.forward, controlsScript.gameObject.transform.position-spawnSpot).y<0.0f?-1.0f:1.0f) + Random.Range(-10.0f,10.0f),0)));
		newBird.GetComponent<SquirellScript>().squirellSpeed = Random.Range(0.3f,MAX_BIRD_SPEED);
		// SquirellScript turns by this many degrees per second, curving the path away from the
		// initial aim.
		newBird.GetComponent<SquirellScript>().rotationSpeed = Random.Range(30.0f,90.0f);
	}
	
	public void SpawnBoss() {
		int spawnSide = Random.Range(1,5);
		Vector3 spawnSpot;
		switch (spawnSide) {
		case 1:
			spawnSpot = new Vector3(Random.Range(-18.0f,18.0f),1.5f,-14.0f);
			break;
		case 2:
			spawnSpot = new Vector3(-22.0f,1.5f,Random.Range(-10.0f,10.0f));
			break;
		case 3:
			spawnSpot = new Vector3(Random.Range(-18.0f,18.0f),1.5f,14.0f);
			break;
		case 4:
			spawnSpot = new Vector3(22.0f,1.5f,Random.Range(-10.0f,10.0f));
			break;
		default:
			spawnSpot = new Vector3(Random.Range(-18.0f,18.0f),1.5f,14.0f);
			break;
		}
		// (spawnSide − 1) × 90 points the boss inward: 0 from z = −14, 90 from x = −22, 180 from z
		// = 14, 270 from x = 22.
		Instantiate(Resources.Load("Boss"),spawnSpot,Quaternion.Euler(new Vector3(0,(spawnSide-1)*90.0f,0)));
	}
}
