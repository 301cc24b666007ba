using UnityEngine;

public class MenuButtons : MonoBehaviour {
	//Handle button functions
	public void QuitGame() {
		Application.Quit();
	}
	
	public void StartGame() {
		// Loads the scene at build index 1, so the game scene must hold that slot.
		Application.LoadLevel(1);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
