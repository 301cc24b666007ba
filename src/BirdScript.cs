using UnityEngine;

public class BirdScript : MonoBehaviour {
	//Declare Variables
	public float birdSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
		// Each seagull removes itself after ten seconds, so birds that leave the play area do not
		// pile up.
		Destroy(gameObject, 10.0f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += transform.forward * birdSpeed;
	}
}
