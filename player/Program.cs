// The start: loads the menu and plays from typed commands, in place of a window, keyboard and mouse.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	static void Main() {
		Scenes.Load();
		System.Console.WriteLine(Screen());
		string line;
		while (Engine.quit == false && (line = System.Console.ReadLine()) != null) {
			System.Console.WriteLine(Command(line));
		}
	}
	
	//Carries out one typed command and gives the screen after it
	public static string Command(string line) {
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		float horizontal = 0.0f, vertical = 0.0f, seconds = 0.0f;
		if (words.Length == 3 && words[0] == "keys" && Number(words[1], out horizontal) && Number(words[2], out vertical)) {
			Input.axes["Horizontal"] = Mathf.Clamp(horizontal, -1.0f, 1.0f);
			Input.axes["Vertical"] = Mathf.Clamp(vertical, -1.0f, 1.0f);
		}
		else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out seconds)) {
			for (int frame = 0; frame < System.Math.Round(seconds * 60.0f) && Engine.quit == false; frame++) {
				Engine.Step(1.0f / 60.0f);
			}
		}
		else if (words.Length == 2 && words[0] == "click") {
			GameObject button = Engine.objects.Find(o => o.name == words[1] && o.activeSelf && o.GetComponent<Button>() != null);
			if (button == null) {
				return words[1] + " is not on screen.\n" + Screen();
			}
			button.GetComponent<Button>().onClick();
		}
		else {
			return "Commands: keys H V (each axis -1 to 1), wait SECONDS, click NAME";
		}
		return Engine.quit ? "Quit." : Screen();
	}
	
	static bool Number(string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
	
	//Each text shown, the buttons on screen, and in the game the fish and how many flyers there are
	public static string Screen() {
		StringBuilder screen = new StringBuilder();
		foreach (GameObject shown in Engine.objects.Where(o => o.activeSelf)) {
			Text text = shown.GetComponent<Text>();
			if (text != null && text.enabled) {
				screen.AppendLine(text.text);
			}
			if (shown.GetComponent<Button>() != null) {
				screen.AppendLine("[" + shown.name + "]");
			}
		}
		GameObject fish = Engine.objects.Find(o => o.name == "Fish");
		if (fish != null) {
			screen.AppendLine("Fish at " + fish.transform.position + ", flyers: " + Engine.objects.Count(o => o.tag == "Bird"));
		}
		return screen.ToString().TrimEnd();
	}
}
