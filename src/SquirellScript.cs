using UnityEngine;

public class SquirellScript : MonoBehaviour {
	//Declare Variables
	public float squirellSpeed = 1.0f;
	public float rotationSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, 10.0f);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns rotationSpeed degrees per second while moving forward, so the squirrel flies a
		// curved path until it is removed after ten seconds.
		transform.rotation = Quaternion.Euler(0,rotationSpeed*Time.deltaTime + transform.rotation.eulerAngles.y,0);
		transform.position += transform.forward * squirellSpeed;
	}
}
