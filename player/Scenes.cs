// The scenes and prefabs that Unity would load from asset files, put together in code for the stand-in engine.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	//Registers the prefabs and the scenes by build index, then loads the menu
	public static void Load() {
		// Each prefab is built while Engine.objects is still the list that LoadLevel below
		// replaces, so the prefabs end up outside the running scene and are never stepped;
		// Instantiate copies them in.
		Flyer("Seagull").AddComponent<BirdScript>();
		Flyer("FlyingSquirrel").AddComponent<SquirellScript>();
		GameObject boss = Flyer("Boss");
		BossScript bossScript = boss.AddComponent<BossScript>();
		// The sides sit 3 to the left and right of the boss as its children, so they move and turn
		// with it, and Instantiate points a copy's fields at that copy's own sides.
		bossScript.leftSide = Side(boss, "LeftSide", -3.0f);
		bossScript.rightSide = Side(boss, "RightSide", 3.0f);
		Animator animator = boss.AddComponent<Animator>();
		// Fly lasts until the Scream bool is set; Scream then runs for 1.5 seconds and goes back
		// to Fly.
		animator.AddState("Fly", 0.0f, "Scream", "Scream");
		animator.AddState("Scream", 1.5f, "Fly");
		// Index 0 is the menu and index 1 is the game, the numbers LoadLevel is given.
		Engine.scenes = new System.Action[] { Menu, Game };
		// Cleared so that loading again after a Quit, as the tests do, runs the program once more.
		Engine.quit = false;
		Application.LoadLevel(0);
	}
	
	static GameObject Flyer(string name) {
		GameObject flyer = new GameObject(name) { tag = "Bird" };
		flyer.AddComponent<Collider>();
		Resources.prefabs[name] = flyer;
		return flyer;
	}
	
	static GameObject Side(GameObject boss, string name, float x) {
		GameObject side = new GameObject(name);
		side.transform.SetParent(boss.transform);
		side.transform.localPosition = new Vector3(x, 0.0f, 0.0f);
		return side;
	}
	
	static void Menu() {
		MenuButtons menu = new GameObject("Menu").AddComponent<MenuButtons>();
		MakeButton("Start", menu.StartGame);
		MakeButton("Quit", menu.QuitGame);
	}
	
	static void Game() {
		GameObject fish = new GameObject("Fish");
		// The tests expect this start, shown as (0.18, 0.26, -0.49).
		fish.transform.position = new Vector3(0.176f, 0.256f, -0.49f);
		fish.AddComponent<Rigidbody>();
		fish.AddComponent<Collider>();
		Controls controls = fish.AddComponent<Controls>();
		Animator animator = fish.AddComponent<Animator>();
		// The fish swims for 2 seconds, then flails for 0.5, and the behaviour is told each time
		// Flail is entered.
		animator.AddState("Swim", 2.0f, "Flail");
		animator.AddState("Flail", 0.5f, "Swim", null, new FishAnimationBehavior());
		EnvironmentControls environment = new GameObject("Environment").AddComponent<EnvironmentControls>();
		environment.txtScore = MakeText("Score", "Score: 0.00");
		environment.txtStart = MakeText("Start", "3");
		environment.txtHighscore = MakeText("Highscore", "");
		// The high score and Restart stay hidden until the game ends.
		environment.txtHighscore.enabled = false;
		environment.btnRestart = MakeButton("Restart", environment.RestartGame);
		environment.btnRestart.SetActive(false);
		MakeButton("Quit", environment.QuitGame);
		// The fish and the environment scripts each hold the other.
		environment.controlsScript = controls;
		controls.environmentScript = environment;
	}
	
	static Text MakeText(string name, string text) {
		Text made = new GameObject(name).AddComponent<Text>();
		made.text = text;
		return made;
	}
	
	static GameObject MakeButton(string name, System.Action onClick) {
		GameObject button = new GameObject(name);
		button.AddComponent<Button>().onClick = onClick;
		return button;
	}
}
