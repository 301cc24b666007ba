// Stand-in for Unity: time, input, the log, the application, resources and saved preferences.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, time;
		static System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}
	
	public static class Input {
		//The axes the player holds
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		
		public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
	}
	
	public static class Debug {
		public static void Log(object message) { System.Console.Error.WriteLine(message); }
	}
	
	public static class Application {
		public static void Quit() { Engine.quit = true; }
		
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
	}
	
	public static class Resources {
		//The prefabs by name, put together by the player
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		
		public static Object Load(string path) { return prefabs[path]; }
	}
	
	//Kept in a small text file, a key and its value a line, so that they outlive the program
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		
		static string readFrom;
		static Dictionary<string, float> prefs;
		
		//The file is read once, then kept
		static Dictionary<string, float> Read() {
			if (readFrom != path) {
				readFrom = path;
				prefs = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => float.Parse(pair[1], CultureInfo.InvariantCulture)) : new Dictionary<string, float>();
			}
			return prefs;
		}
		
		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		
		public static float GetFloat(string key) { return Read().GetValueOrDefault(key); }
		
		public static void SetFloat(string key, float value) {
			Read()[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture)));
		}
	}
}
