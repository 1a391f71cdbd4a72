// A stand-in for the Unity engine: what the device gives the scripts (touches, screen, time, saved
// ints) and what it would do outside the screen, printed to the console one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	// Positions in pixels from the bottom left.
	public struct Touch {
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input {
		// This frame's touches, set by the driver.
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) {
			return touches [index];
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Time {
		public static float deltaTime = 0.02f;
	}

	// Kept in a plain text file, one "key value" a line: PLAYERPREFS_FILE, by default ~/.playerprefs.
	public static class PlayerPrefs {
		static Dictionary<string, int> values;
		static string path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".playerprefs"); } }

		static Dictionary<string, int> Values () {
			if (values == null)
				values = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split (' ')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
			return values;
		}

		public static int GetInt (string key) {
			return Values ().TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Values () [key] = value;
			File.WriteAllLines (path, values.Select (p => p.Key + " " + p.Value));
		}

		public static void DeleteAll () {
			Values ().Clear ();
			File.WriteAllLines (path, new string[0]);
		}
	}

	public class Sprite : Object {
	}

	public class Camera : Component {
		public Color backgroundColor;
	}

	public class AudioSource : Component {
		public void Play () {
			Console.WriteLine ("play " + name);
		}
	}

	public static class Application {
		// The app's bundle id, set in a real build's player settings; this one is the stand-in's own.
		public static string identifier = "com.example.game";

		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
		}
	}

	// Shows each call with its class and arguments; an object argument shows the calls made on it.
	public class AndroidJavaObject {
		readonly string className;
		readonly List<string> calls = new List<string> ();

		public AndroidJavaObject (string className) {
			this.className = className;
		}

		// A string field gives its name; an object field a new object.
		public T GetStatic<T> (string fieldName) {
			return typeof (T) == typeof (string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject (className + "." + fieldName);
		}

		public T Call<T> (string methodName, params object[] args) {
			Call (methodName, args);
			return default (T);
		}

		public void Call (string methodName, params object[] args) {
			calls.Add (methodName + "(" + string.Join (", ", args) + ")");
			Console.WriteLine ("android " + className + "." + calls.Last ());
		}

		public override string ToString () {
			return className + " {" + string.Join (", ", calls) + "}";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}
	}
}
