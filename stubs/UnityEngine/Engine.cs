// A stand-in for the Unity engine: the one scene and the frame loop that runs its scripts, with a
// plain physics step (gravity, forces, overlaps; no collision response).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyed = new List<Object> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		// Empties the scene.
		public static void Reset () {
			objects.Clear ();
			destroyed.Clear ();
			contacts.Clear ();
			Input.touches = new Touch[0];
		}

		// A prefab: an object outside the scene until it is instantiated.
		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject (name);
			objects.Remove (prefab);
			return prefab;
		}

		// One frame of Time.deltaTime: Start, FixedUpdate, the physics step, Update, the destroys.
		public static void Frame () {
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			// FixedUpdate runs exactly once a frame on Time.deltaTime, whereas Unity runs it on
			// its own fixed step, zero or more times a frame.
			Run ("FixedUpdate");
			Physics ();
			Run ("Update");
			foreach (Object obj in destroyed)
				Remove (obj);
			destroyed.Clear ();
		}

		internal static void Send (GameObject target, string methodName, params object[] args) {
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour> ().ToList ())
				Call (behaviour, methodName, args);
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static void Run (string methodName) {
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
					Call (behaviour, methodName);
		}

		static void Call (MonoBehaviour behaviour, string methodName, object[] args = null) {
			(Type, string) key = (behaviour.GetType (), methodName);
			if (!methods.TryGetValue (key, out MethodInfo method))
				methods [key] = method = key.Item1.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : args, null);
		}

		static void Remove (Object obj) {
			if (obj is Component component)
				component.gameObject.components.Remove (component);
			if (obj is GameObject gameObject) {
				gameObject.transform.SetParent (null);
				objects.RemoveAll (o => Within (o.transform, gameObject.transform));
			}
		}

		static bool Within (Transform t, Transform root) {
			return t == root || (t.parent != null && Within (t.parent, root));
		}

		// Mass 1; forces added since the last step act for one step.
		static void Physics () {
			foreach (GameObject o in objects.Where (o => o.activeInHierarchy).ToList ()) {
				Rigidbody2D body = o.GetComponent<Rigidbody2D> ();
				if (body == null)
					continue;
				body.velocity += (new Vector2 (0, -9.81f) * body.gravityScale + body.force) * Time.deltaTime;
				body.force = Vector2.zero;
				o.transform.position += new Vector3 (body.velocity.x, body.velocity.y) * Time.deltaTime;
			}
			List<Collider2D> colliders = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider2D> ()).ToList ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D> () == null && b.GetComponent<Rigidbody2D> () == null) || !Overlap (a, b))
						continue;
					now.Add ((a, b));
					bool lasting = contacts.Contains ((a, b));
					// Unlike Unity, this never sends OnTriggerStay2D, OnTriggerExit2D or
					// OnCollisionExit2D, and Collision2D carries no contact data.
					if (a.isTrigger || b.isTrigger) {
						if (!lasting) {
							Send (a.gameObject, "OnTriggerEnter2D", b);
							Send (b.gameObject, "OnTriggerEnter2D", a);
						}
					} else {
						string message = lasting ? "OnCollisionStay2D" : "OnCollisionEnter2D";
						Send (a.gameObject, message, new Collision2D ());
						Send (b.gameObject, message, new Collision2D ());
					}
				}
			contacts = now;
		}

		// Boxes and circles centred on their objects' positions.
		static bool Overlap (Collider2D a, Collider2D b) {
			// Only positions are compared. The objects' scale and rotation are ignored here, while
			// Unity's colliders take them into account.
			Vector3 d = b.transform.position - a.transform.position;
			Vector2 half = a.half + b.half;
			float round = a.round + b.round;
			float dx = Math.Max (Math.Abs (d.x) - half.x, 0), dy = Math.Max (Math.Abs (d.y) - half.y, 0);
			return dx * dx + dy * dy < round * round || (Math.Abs (d.x) < half.x && Math.Abs (d.y) < half.y);
		}
	}
}
