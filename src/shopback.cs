/*
 * Acts as the shop's back button. A touch inside its anchor rectangle shows a 35% highlight, and
 * lifting the finger there starts a 0.5 s fade of every object tagged allshop. When the fade ends,
 * their alpha is restored, Robot.phase is set to 0 and the shop is hidden. When enabledagain is
 * set, startagain is sent to every object, this button is reset and phase is set to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopback : MonoBehaviour {
	public Image ontouch;

	public GameObject shop;

	public float endtimer;

	public bool isending;
	public bool enabledagain;

	private bool avoidrepeat;

	void Start () {
		avoidrepeat = true;
		Color c = ontouch.color;
		c.a = 0;
		ontouch.color = c;

		isending = false;
		endtimer = 0;

		enabledagain = false;
	}

	void Update () {
		// The bounds compare touch pixels with anchors multiplied by screen size, which treats the
		// anchors as fractions of the screen.
		for (int i = 0; (i < Input.touchCount && !isending); i++) {
			Color c = ontouch.color;
			c.a = 0.35f;
			if (Input.GetTouch (i).position.x < this.GetComponent<RectTransform> ().anchorMax.x * Screen.width)
				if (Input.GetTouch (i).position.x > this.GetComponent<RectTransform> ().anchorMin.x * Screen.width)
					if (Input.GetTouch (i).position.y > this.GetComponent<RectTransform> ().anchorMin.y * Screen.height)
						if (Input.GetTouch (i).position.y < this.GetComponent<RectTransform> ().anchorMax.y * Screen.height) {
							ontouch.color = c;
							avoidrepeat = true;
							if (Input.GetTouch (i).phase == TouchPhase.Ended) {
								c.a = 0;
								ontouch.color = c;
								isending = true;
								endtimer = 0.5f;
								if (PlayerPrefs.GetInt ("sound") == 1)
									GameObject.Find ("button.au").GetComponent<AudioSource> ().Play ();
							}
							// Skips the clearing below, so the highlight stays visible while the
							// finger is inside.
							continue;
						}
			if (avoidrepeat){
				c.a = 0;
				ontouch.color = c;
			}
		}

		// Alpha drops by 2 per second, so 0.5 s takes it from 1 to 0. Names containing birds or
		// price use Text; the rest use Image.
		if (isending) {
			if (endtimer > 0) {
				endtimer -= Time.deltaTime;

				foreach (GameObject gm in FindObjectsOfType(typeof(GameObject))){
					if (gm.tag.IndexOf ("allshop") != -1) {
						if (gm.name.IndexOf ("birds") == -1 && gm.name.IndexOf ("price") == -1) {
						Color newc = gm.GetComponent<Image> ().color;
							if (newc.a - Time.deltaTime * 2 >= 0)
								newc.a = newc.a - Time.deltaTime * 2;
							else
								newc.a = 0;
							gm.GetComponent <Image>().color = newc;
						} else {
							Color newc = gm.GetComponent<Text> ().color;
							if (newc.a - Time.deltaTime * 2 >= 0)
								newc.a = newc.a - Time.deltaTime * 2;
							else
								newc.a = 0;
							gm.GetComponent <Text>().color = newc;
						}
					}
				}
			} else {
					isending = false;
					endtimer = 0;
				
				foreach (GameObject gm in FindObjectsOfType(typeof(GameObject))){
					if (gm.tag.IndexOf ("allshop") != -1) {
						if (gm.name.IndexOf ("birds") == -1 && gm.name.IndexOf ("price") == -1) {
							Color newc = gm.GetComponent<Image> ().color;
							// ontouch images go back to 0 so the highlight stays hidden.
							if (gm.name.IndexOf ("ontouch") == -1)
								newc.a = 1;
							else
								newc.a = 0;
							gm.GetComponent <Image>().color = newc;
						} else {
							Color newc = gm.GetComponent<Text> ().color;
							newc.a = 1;
							gm.GetComponent <Text>().color = newc;
						}
					}
				}
					
					GameObject.Find ("Robot").GetComponent<Robot> ().phase = 0;
					shop.SetActive (false);
				}
		}

		if (enabledagain) {
			foreach (GameObject o in FindObjectsOfType(typeof(GameObject))){
				o.SendMessage("startagain", SendMessageOptions.DontRequireReceiver);
			}
			// Calling Start resets the highlight and the ending flags.
			Start ();
			enabledagain = false;
			GameObject.Find ("Robot").GetComponent<Robot> ().phase = 2;
		}
	}
}
