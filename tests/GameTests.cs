/*
 * Checks the player and game scripts end to end by loading the scenes, typing commands through
 * Program.Command and stepping frames of one sixtieth of a second. Frame also keeps the test's own
 * clock and, after each step, records every newly seen object tagged Bird with its kind and
 * position, so the tests can read spawn order and gaps off the flyers list. Kinds turns that list
 * into a string such as GGS...B, which the tests match with regular expressions. Frames stepped by
 * a wait command advance no clock and record no flyer; such flyers show up at the next Frame, with
 * that frame's time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//The stand-in engine is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	//Flyers as they appear: when, what (Gull, Squirrel, Boss or the boss's gull) and where
	List<(float time, char kind, Vector3 at)> flyers = new List<(float, char, Vector3)>();
	/// <summary>
	/// Keeps each flyer from being recorded twice.
	/// </summary>
	HashSet<GameObject> seen = new HashSet<GameObject>();
	float clock;
	
	//Each test starts the program afresh, with a PlayerPrefs file of its own
	public GameTests() {
		// A new temporary file for each test keeps one test's saved high score out of another.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".txt");
		// Input is static, so keys held in an earlier test would otherwise stay held.
		Input.axes.Clear();
		Scenes.Load();
	}
	
	void Frame() {
		Engine.Step(1.0f / 60.0f);
		clock += 1.0f / 60.0f;
		foreach (GameObject o in Engine.objects.Where(o => o.tag == "Bird" && seen.Add(o))) {
			// Kind is read after the first step in which the object exists; a gull whose birdSpeed
			// is 0.5 counts as 'b'.
			flyers.Add((clock, o.GetComponent<BossScript>() != null ? 'B' : o.GetComponent<SquirellScript>() != null ? 'S' : o.GetComponent<BirdScript>().birdSpeed == 0.5f ? 'b' : 'G', o.transform.position));
		}
	}
	
	void Play(float seconds) {
		for (int frame = 0; frame < System.Math.Round(seconds * 60.0f); frame++) {
			Frame();
		}
	}
	
	/// <summary>
	/// Boss gulls ('b') are dropped, so the patterns see only spawned gulls, squirrels and bosses.
	/// </summary>
	string Kinds(int from = 0) { return string.Concat(flyers.Skip(from).Select(f => f.kind)).Replace("b", ""); }
	
	static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
	
	static string Shown(string name) { return Find(name).GetComponent<Text>().text; }
	
	static GameObject Spawn(string prefab, Vector3 at, float yaw) {
		return (GameObject)Object.Instantiate(Resources.Load(prefab), at, Quaternion.Euler(0.0f, yaw, 0.0f));
	}
	
	static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.02f, expected + 0.02f); }
	
	//A game whose fish no flyer at height 1.5 reaches, so that only a test's own gull catches it
	Controls StartGame() {
		Program.Command("click Start");
		// Reach is the sum of the radii: 1 + 0 gives 1, less than the 1.244 between the fish's
		// height of 0.256 and a flyer at 1.5, whereas 1 + 1 would reach.
		Find("Fish").GetComponent<Collider>().radius = 0.0f;
		return Find("Fish").GetComponent<Controls>();
	}
	
	GameObject Catch() {
		// Spawned on the fish, the gull overlaps it in the next frame.
		GameObject gull = Spawn("Seagull", Find("Fish").transform.position, 0.0f);
		Frame();
		return gull;
	}
	
	//Plays to stage four, where other flyers join the bosses, and gives how many bosses came before it
	int BossesBeforeStageFour() {
		int from = flyers.Count;
		// Stops at the first run of bosses followed by a gull or squirrel, or after 120 seconds of
		// play.
		for (float end = clock + 120.0f; clock < end && Regex.IsMatch(Kinds(from), "B+[GS]") == false; ) {
			Frame();
		}
		return Regex.Match(Kinds(from), "B+").Length;
	}
	
	[Fact]
	public void StartLoadsTheGameScene() {
		Assert.Equal("[Start]\n[Quit]", Program.Screen());
		// The countdown shows 3, while the high score and Restart are still hidden.
		Assert.Equal("Score: 0.00\n3\n[Quit]\nFish at (0.18, 0.26, -0.49), flyers: 0", Program.Command("click Start"));
	}
	
	[Fact]
	public void QuitEndsTheProgramFromMenuAndGame() {
		Assert.Equal("Quit.", Program.Command("click Quit"));
		Scenes.Load();
		StartGame();
		Assert.Equal("Quit.", Program.Command("click Quit"));
	}
	
	[Fact]
	public void CountdownShowsThreeTwoOneASecondEachThenPlayStarts() {
		Controls fish = StartGame();
		string shown = "";
		for (int frame = 1; frame < 180; frame++) {
			Frame();
			shown += Shown("Start");
		}
		// Of 179 frames, the first 59 show 3, then 60 each show 2 and 1; the 180th ends the
		// countdown.
		Assert.Equal(new string('3', 59) + new string('2', 60) + new string('1', 60), shown);
		Assert.False(fish.controlsEnabled);
		Frame();
		Assert.False(Find("Start").GetComponent<Text>().enabled);
		Assert.True(fish.controlsEnabled);
	}
	
	[Fact]
	public void ArrowKeysAccelerateTheFishUpToTheCap() {
		Controls fish = StartGame();
		Rigidbody body = fish.GetComponent<Rigidbody>();
		// Past the three-second countdown.
		Program.Command("wait 3.2");
		Program.Command("keys 1 0");
		Vector3 before = body.velocity, from = fish.transform.position;
		//Still short of the flail at 4.5 seconds
		Program.Command("wait 1");
		Near(before.x + 20.0f, body.velocity.x);
		Assert.Equal(before.z, body.velocity.z);
		// With an even gain of 1/3 a frame: Engine.Step moves the fish before the scripts run, so
		// frame k adds only k/3 of gained speed for 1/60 s, and 0 through 59 sum to 1770, giving
		// 1770/180, about 9.83.
		Near(from.x + before.x + 9.83f, fish.transform.position.x);
		body.velocity = new Vector3(50.0f, 3.0f, -50.0f);
		Frame();
		// Speed beyond 40 on either flat axis is cut to 40, and y is set to 0, within one frame.
		Assert.Equal(new Vector3(40.0f, 0.0f, -40.0f), body.velocity);
	}
	
	[Fact]
	public void FlailNudgesTheFishOnce() {
		Controls fish = StartGame();
		Rigidbody body = fish.GetComponent<Rigidbody>();
		Program.Command("wait 3.2");
		// Steps until the fish's animator is in Flail.
		while (fish.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Flail") == false) {
			Frame();
		}
		Assert.True(fish.triggerDirection);
		Vector3 before = body.velocity;
		Frame();
		Vector3 nudge = body.velocity - before;
		Assert.InRange(nudge.x, -10.0f, 10.0f);
		Assert.InRange(nudge.z, -10.0f, 10.0f);
		// Entering Flail changes the velocity once, by up to 10 on each flat axis, and the frame
		// after leaves it alone.
		Assert.NotEqual(new Vector3(0.0f, 0.0f, 0.0f), nudge);
		before = body.velocity;
		Frame();
		Assert.Equal(before, body.velocity);
	}
	
	[Fact]
	public void ScoreGrowsWithPlayTime() {
		StartGame();
		// Five seconds less the three of the countdown leave 2.00.
		Assert.StartsWith("Score: 2.00\n", Program.Command("wait 5"));
	}
	
	[Fact]
	public void WavesComeInStagesWithShrinkingGaps() {
		Controls fish = StartGame();
		// The countdown's three seconds and one more frame bring the first flyer into the list.
		Play(3.0f + 1.0f / 60.0f);
		Vector3 toFish = fish.transform.position - flyers[0].at;
		//Aimed at the fish, give or take the spread and the height between them
		Assert.InRange(Vector3.Angle(Engine.objects.Last().transform.forward, new Vector3(toFish.x, 0.0f, toFish.z)), 0.0f, 16.0f);
		Play(150.0f);
		string kinds = Kinds();
		float[] times = flyers.Where(f => f.kind != 'b').Select(f => f.time).ToArray();
		int boss = kinds.IndexOf('B');
		Assert.Matches("^G{12}S{12}GS[SG]*B[GS]", kinds);
		// After the first boss, 18 seconds pass before the next gull or squirrel.
		Near(18.0f, times[boss + 1] - times[boss]);
		float[] gulls = times.Where((time, i) => kinds[i] == 'G').ToArray();
		Near(1.5f, gulls[1] - gulls[0]);
		Near(0.8f, gulls[11] - gulls[10]);
		Near(0.7f, gulls[gulls.Length - 1] - gulls[gulls.Length - 2]);
		float[] bosses = times.Where((time, i) => kinds[i] == 'B').ToArray();
		// The gaps between bosses, rounded to whole seconds, shrink from 34 to 5, then stay at 5.
		Assert.Equal(new[] { 34.0, 16.0, 14.0, 12.0, 10.0, 8.0, 6.0, 5.0, 5.0 }, bosses.Skip(1).Zip(bosses, (later, earlier) => System.Math.Round(later - earlier)));
		//The top edge sends gulls and squirrels too, and the right edge a boss facing 270 degrees
		Assert.Contains(flyers, f => f.kind == 'G' && f.at.z > 13.0f);
		Assert.Contains(flyers, f => f.kind == 'S' && f.at.z > 13.0f);
		for (int i = 0; i < 50; i++) {
			// SpawnBoss is called directly fifty times, and the check looks for a boss turned to
			// 270 among all of them.
			fish.environmentScript.SpawnBoss();
		}
		Assert.Contains(Engine.objects, o => o.GetComponent<BossScript>() != null && o.transform.rotation.eulerAngles.y == 270.0f);
	}
	
	[Fact]
	public void SeagullFliesStraightOnSquirrelTurnsAndBothAreGoneAfterTenSeconds() {
		// Yaw 90 turns forward (0, 0, 1) into (1, 0, 0), so the gull moves along x alone and
		// reaches 45 after 90 frames.
		GameObject gull = Spawn("Seagull", new Vector3(0.0f, 1.5f, 0.0f), 90.0f);
		GameObject squirrel = Spawn("FlyingSquirrel", new Vector3(0.0f, 1.5f, 0.0f), 0.0f);
		gull.GetComponent<BirdScript>().birdSpeed = 0.5f;
		squirrel.GetComponent<SquirellScript>().rotationSpeed = 60.0f;
		squirrel.GetComponent<SquirellScript>().squirellSpeed = 0.5f;
		Play(1.5f);
		Assert.Equal("(45.00, 1.50, 0.00)", gull.transform.position.ToString());
		// 60 degrees a second for 1.5 seconds turn the squirrel from 0 to 90.
		Near(90.0f, squirrel.transform.rotation.eulerAngles.y);
		Near(28.90f, squirrel.transform.position.x);
		Near(28.40f, squirrel.transform.position.z);
		Play(8.4f);
		// Both are still there at 9.9 seconds and gone by 10.1.
		Assert.True(gull != null && squirrel != null);
		Play(0.2f);
		Assert.True(gull == null && squirrel == null);
	}
	
	[Fact]
	public void BossFliesInScreamsOnceFiresFromItsSidesAndLeaves() {
		GameObject boss = Spawn("Boss", new Vector3(0.0f, 1.5f, -14.0f), 0.0f);
		Play(1.0f);
		Vector3 inAt = boss.transform.position;
		// Spawned at z = -14 facing +z, the boss is near z = -6 after one second.
		Assert.InRange(inAt.z, -6.2f, -5.8f);
		string states = "";
		while (boss != null && clock < 30.0f) {
			states += boss.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scream") ? "S" : "F";
			Frame();
		}
		Assert.Matches("^F*S+F+$", states);
		Near(-14.0f, boss.transform.position.z);
		// 44 gulls leave each side at the point where the boss stopped, the sides lying 3 either
		// way along x.
		Assert.Equal(44, flyers.Count(f => f.kind == 'b' && f.at.x == -3.0f && f.at.z == inAt.z));
		Assert.Equal(44, flyers.Count(f => f.kind == 'b' && f.at.x == 3.0f && f.at.z == inAt.z));
		// The most flyers to appear in one frame is ten.
		Assert.Equal(10, flyers.GroupBy(f => f.time).Max(fan => fan.Count()));
	}
	
	[Fact]
	public void OnlyAFlyerTaggedBirdEndsTheRun() {
		Controls fish = StartGame();
		Program.Command("wait 3.5");
		// The stone is untagged, so it overlaps the fish but leaves the controls on.
		new GameObject("Stone").AddComponent<Collider>().transform.position = fish.transform.position;
		Frame();
		Assert.True(fish.controlsEnabled);
		GameObject gull = Catch();
		Assert.False(fish.controlsEnabled);
		string score = Shown("Score");
		Vector3 gullWas = gull.transform.position;
		Frame();
		// One frame later, the fish stands where the gull had been.
		Assert.Equal(gullWas, fish.transform.position);
		Program.Command("wait 1");
		Assert.Equal(score, Shown("Score"));
	}
	
	[Fact]
	public void GameOverShowsRestartAndKeepsTheBestScoreForTheNextRun() {
		StartGame();
		Program.Command("wait 5");
		Catch();
		Assert.Contains("Score: 2.00\nCurrent Highscore: 2.00\n[Restart]", Program.Command("wait 0.1"));
		//The program run again keeps the best score over a lower one
		Scenes.Load();
		StartGame();
		Program.Command("wait 4");
		Catch();
		Assert.Contains("Score: 1.00\nCurrent Highscore: 2.00\n[Restart]", Program.Command("wait 0.1"));
	}
	
	[Fact]
	public void RestartRunsTheSameStagesAgain() {
		StartGame();
		// Stage four comes after a single boss, both before and after Restart.
		Assert.Equal(1, BossesBeforeStageFour());
		Catch();
		// Restart puts the fish back at its starting point.
		Assert.Contains("Fish at (0.18, 0.26, -0.49)", Program.Command("click Restart"));
		Assert.StartsWith("Score: 0.00\n3\n[Quit]\n", Program.Command("wait 0.1"));
		Assert.Equal(1, BossesBeforeStageFour());
	}
}
