// A stand-in for the Unity engine: the objects of the one scene, their components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// Copies a GameObject with its components and children into the scene, at the root.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here; a component argument throws
			// InvalidCastException. Unity clones that component's object and returns the copied
			// component.
			GameObject copy = ((GameObject)original).Copy ();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			Engine.destroyed.Add (obj);
		}

		public static Object[] FindObjectsOfType (Type type) {
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.Prepend<Object> (o)).Where (type.IsInstanceOfType).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		// Field values are copied, as Unity copies serialised fields.
		internal virtual Component Clone (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		/// <summary>
		/// Any string is accepted, whereas Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components [0]; } }

		// Every object has a RectTransform and joins the scene.
		public GameObject (string name) {
			this.name = name;
			// In Unity a new GameObject gets a plain Transform.
			AddComponent<RectTransform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public static GameObject Find (string name) {
			// Matches the whole name only; Unity also accepts a path with slashes.
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// options is ignored: a missing receiver goes unreported, where Unity logs an error for
		/// RequireReceiver.
		/// </summary>
		public void SendMessage (string methodName, SendMessageOptions options) {
			Engine.Send (this, methodName);
		}

		internal GameObject Copy () {
			GameObject copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.components.Clear ();
			foreach (Component component in components)
				copy.components.Add (component.Clone (copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy ().transform.SetParent (copy.transform, false);
			return copy;
		}
	}

	public class Transform : Component {
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		float angle;

		// World position: the parent's plus the local one; parents' rotation and scale are left out.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return new Vector3 (0, 0, angle); }
			set { angle = (value.z % 360 + 360) % 360; }
		}

		public Quaternion rotation {
			get { return new Quaternion { z = angle }; }
			set { eulerAngles = new Vector3 (0, 0, value.z); }
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles = new Vector3 (0, 0, angle + eulers.z);
		}

		public void SetParent (Transform p) {
			SetParent (p, true);
		}

		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 world = position;
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
			if (worldPositionStays)
				position = world;
		}

		internal override Component Clone (GameObject owner) {
			Transform copy = (Transform)base.Clone (owner);
			copy.parent = null;
			copy.children = new List<Transform> ();
			return copy;
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchorMin, anchorMax;
	}
}
