using UnityEngine;
using UnityEngine.UI;

public class diamond : MonoBehaviour {

	float loosetimer; // Timer For Delete This
	// Use this for initialization
	void Start () {
		// The collider gets the diamond's anchor size in pixels, with its height cut to 80%.
		GetComponent<BoxCollider2D> ().size = new Vector2 ((GetComponent<RectTransform> ().anchorMax.x - GetComponent<RectTransform> ().anchorMin.x) * Screen.width, (GetComponent<RectTransform> ().anchorMax.y - GetComponent<RectTransform> ().anchorMin.y) * Screen.height * 0.8f); // Collider Set To Diamond Size
		loosetimer = -100f; // loosetimer -100 Means Not Collected
	}

	void FixedUpdate () { // Fixed Timestep Update
		if (loosetimer != -100f) { // If Collected
			if (loosetimer > 0) { // if Collected Just
				loosetimer -= Time.deltaTime;
				// Over 0.5 s, alpha drops by about 0.75 and scale grows by about 1.5.
				GetComponent<Image> ().color -= new Color (0f, 0f, 0f, Time.deltaTime * 1.5f); // To High Level Transparent
				GetComponent<Transform> ().localScale += new Vector3 (Time.deltaTime * 3f, Time.deltaTime * 3f); // To Little High
			} else
				Destroy (this.gameObject); // Delete
		}
	}
	private void OnTriggerEnter2D(Collider2D coll) { // On Ball Touched
		if (coll.name.IndexOf ("player") != -1) { // Just With The Player
			if (PlayerPrefs.GetInt ("sound") == 1) { // If Sound On
				GameObject.Find ("diamond.au").GetComponent<AudioSource>().Play (); // Play Sound
			}
			PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") + 1); // Diamond +1
			GameObject.Find ("diamondcount").GetComponent<Text> ().text = PlayerPrefs.GetInt ("diamond").ToString (); // Show
			// Removing the physics body and the collider stops a second trigger, so one diamond is
			// counted only once.
			Destroy (this.GetComponent<Rigidbody2D> ()); // Destroy its phisics
			Destroy (this.GetComponent<BoxCollider2D> ()); // Destroy its hitbox
			loosetimer = 0.5f; // Set To lossing 0.5second
		}
	}
}
