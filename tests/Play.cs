// What every test does first: a cleared PlayerPrefs file of its own, the scene loaded afresh, a
// seeded Random, and the console caught so that sounds, the URL, the share and the video can be read.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play : IDisposable {
	static readonly string prefs = Path.Combine (Path.GetTempPath (), "game-tests-" + Environment.ProcessId + ".prefs");
	readonly TextWriter stdout = Console.Out;
	readonly StringWriter console = new StringWriter ();

	protected Play () {
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
		PlayerPrefs.DeleteAll ();
		Console.SetOut (console);
	}

	public void Dispose () {
		Console.SetOut (stdout);
		File.Delete (prefs);
	}

	protected static void Launch (int seed = 1) {
		Scene.Load ();
		UnityEngine.Random.InitState (seed);
		Engine.Frame ();
	}

	// What a saved game holds at the next launch: the defaults, but for the values given.
	protected static void Saved (params (string key, int value)[] values) {
		foreach ((string key, int value) in new[] { ("firstplay", 100), ("player", 1), ("sound", 1), ("player1", 1) }.Concat (values))
			PlayerPrefs.SetInt (key, value);
	}

	protected static void Tap (float x, float y) => Program.Tap (x, y);
	protected static void Drag (float x, float y, float dy) => Program.Drag (x, y, dy);
	protected static void Wait (float seconds) => Program.Wait (seconds);

	// Flaps every 0.6 s, which holds the bird about level.
	protected static void Hover (float seconds) {
		for (float t = 0; t < seconds; t += 0.6f) {
			Tap (0.5f, 0.6f);
			Wait (0.56f);
		}
	}

	protected static void WaitFor (Func<bool> condition) {
		for (int frame = 0; frame < 500 && !condition (); frame++)
			Engine.Frame ();
		Assert.True (condition ());
	}

	protected string Printed => console.ToString ();
	protected int Count (string line) => Printed.Split ('\n').Count (l => l.Trim () == line);
	protected static Robot robot => Find ("Robot").GetComponent<Robot> ();
	protected static player Bird => Find ("player").GetComponent<player> ();
	protected static GameObject Find (string name) => GameObject.Find (name);
	protected static string Sprite (string name) => Find (name).GetComponent<Image> ().sprite.name;
	protected static string Label (string name) => Find (name).GetComponent<Text> ().text;
	protected static shopitems Item (int number) => Find ("Player" + number).GetComponent<shopitems> ();
	protected static platform[] Platforms () => UnityEngine.Object.FindObjectsOfType (typeof (platform)).Cast<platform> ().ToArray ();
	// Screen fractions, to the hundredth.
	protected static float X (Component c) => (float)Math.Round (c.transform.position.x / Screen.width, 2);
	protected static float Y (Component c) => (float)Math.Round (c.transform.position.y / Screen.height, 2);
}
