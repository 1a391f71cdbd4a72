// Starts the game as the engine would: loads the scene, runs the first frame (every Start), then
// plays typed commands from standard input, one a line. Positions are fractions of the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const string usage = "usage: tap X Y | drag X Y DY | wait S | show";

	public static void Main (string[] args) {
		Scene.Load ();
		if (args.Length > 0)
			UnityEngine.Random.InitState (int.Parse (args [0]));
		Engine.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#"))
			return;
		float[] n = new float[words.Length - 1];
		for (int i = 1; i < words.Length; i++)
			if (!float.TryParse (words [i], NumberStyles.Float, CultureInfo.InvariantCulture, out n [i - 1])) {
				Console.WriteLine (usage);
				return;
			}
		if (words [0] == "tap" && n.Length == 2)
			Tap (n [0], n [1]);
		else if (words [0] == "drag" && n.Length == 3)
			Drag (n [0], n [1], n [2]);
		else if (words [0] == "wait" && n.Length == 1)
			Wait (n [0]);
		else if (words [0] == "show" && n.Length == 0)
			Show ();
		else
			Console.WriteLine (usage);
	}

	// Began for one frame, Ended the next.
	public static void Tap (float x, float y) {
		Touch (TouchPhase.Began, x, y, 0);
		Touch (TouchPhase.Ended, x, y, 0);
	}

	// Moves dy of the screen height over five frames, then ends.
	public static void Drag (float x, float y, float dy) {
		Touch (TouchPhase.Began, x, y, 0);
		for (int i = 1; i <= 5; i++)
			Touch (TouchPhase.Moved, x, y + dy * i / 5, dy / 5);
		Touch (TouchPhase.Ended, x, y + dy, 0);
	}

	public static void Wait (float seconds) {
		for (int i = 0; i < Math.Round (seconds / Time.deltaTime); i++)
			Engine.Frame ();
	}

	// One line an active object with a visible Image or Text, then the camera's colour.
	public static void Show () {
		foreach (GameObject o in UnityEngine.Object.FindObjectsOfType (typeof (GameObject)).Cast<GameObject> ()) {
			Image image = o.GetComponent<Image> ();
			Text text = o.GetComponent<Text> ();
			string shown = image != null && image.color.a > 0 && image.sprite != null ? image.sprite.name : text != null && text.color.a > 0 && text.text != "" ? "\"" + text.text + "\"" : null;
			if (shown != null && o.transform.localScale.x != 0 && o.transform.localScale.y != 0)
				Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00} {3}", o.name, o.transform.position.x / Screen.width, o.transform.position.y / Screen.height, shown));
		}
		Color c = UnityEngine.Object.FindObjectsOfType (typeof (Camera)).Cast<Camera> ().First ().backgroundColor;
		Console.WriteLine (string.Format ("camera {0:0} {1:0} {2:0}", c.r * 255, c.g * 255, c.b * 255));
	}

	static void Touch (TouchPhase phase, float x, float y, float dy) {
		Input.touches = new[] { new UnityEngine.Touch { phase = phase, position = new Vector2 (x * Screen.width, y * Screen.height), deltaPosition = new Vector2 (0, dy * Screen.height) } };
		Engine.Frame ();
		Input.touches = new UnityEngine.Touch[0];
	}
}
