/*
 * Runs a touch game through three phases: 0 is the menu, 1 is a run, and 100 is the half-second
 * after loose() before the menu returns. A release tap on the menu hides the icons and builds
 * three platform pairs. While a run is on, each frame that finds passed true sends "goup" to every
 * active GameObject, spawns a new pair below the screen (sometimes with a diamond) and raises the
 * score. Every 10 points up to 60 the background sprite swaps and fades in. When the lose delay
 * ends, the best score is saved, a rewarded video may be shown, and the menu is restored.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class Robot : MonoBehaviour {
	public int phase; // 0 = While game not begin, 1 = While game started, 100 = When game loose
	public int score;
	public Sprite bg1; // Blue
	public Sprite bg2; // White
	public Sprite bg3; // Green
	public GameObject platform; // Platform That Dimond and Platform Has
	public GameObject player; // Player
	public GameObject scoretext; // Score Text
	public GameObject diamond; // Diamond
	public GameObject videoad; // Video Ad Button
	public GameObject[] icons; // Menu Buttons
	public Camera maincamera; // Camera
	public bool passed; // With Ball Touched
	/// <summary>
	/// Counts losses since a video was last shown, either here or after a finished reward in
	/// earnbyvideo, which sets it to 0.
	/// </summary>
	public float ads; // Ad Variable
	public float bg1timer; // Timer For Blue Background
	public float bg2timer; // Timer For White Background
	public float bg3timer; // Timer For Green Background
	/// <summary>
	/// -100 marks that no loss is pending; loose() sets 0.5 and Update counts it down.
	/// </summary>
	float loosetimer; // Timer For Loose and Retry
	float enabledbg; // Backgrounds Transparent
	bool bestchanged; // Best Score Changed
	bool lastchanged; // Last Score Changed
	Transform canvas; // Canvas of Game
	Transform plgroup; // Group Of Platforms

	/// <summary>
	/// Returns false when touch i lies inside the screen rectangle of icons[8] or of the video
	/// button, so those taps don't start a run. Each rectangle is its anchorMin/anchorMax scaled to
	/// screen pixels, so RectTransform offsets are ignored. For example, anchors x 0.8–1.0 on a
	/// 1080-wide screen cover x 864–1080. icons needs at least nine entries.
	/// </summary>
	bool notther(int i) { // If Not Buttons That Before Created
		bool none = true;
		if (Input.GetTouch(i).position.x < icons [8].GetComponent<RectTransform> ().anchorMax.x * Screen.width) {
			if (Input.GetTouch(i).position.x > icons [8].GetComponent<RectTransform> ().anchorMin.x * Screen.width) {
				if (Input.GetTouch(i).position.y > icons [8].GetComponent<RectTransform> ().anchorMin.y * Screen.height) {
					if (Input.GetTouch(i).position.y < icons [8].GetComponent<RectTransform> ().anchorMax.y * Screen.height) {
						none = false;
					}
				}
			}
		} 
		if (Input.GetTouch(i).position.x < videoad.GetComponent<RectTransform> ().anchorMax.x * Screen.width) {
			if (Input.GetTouch(i).position.x > videoad.GetComponent<RectTransform> ().anchorMin.x * Screen.width) {
				if (Input.GetTouch (i).position.y > videoad.GetComponent<RectTransform> ().anchorMin.y * Screen.height) {
					if (Input.GetTouch (i).position.y < videoad.GetComponent<RectTransform> ().anchorMax.y * Screen.height) {
						none = false;
					}
				}
			}
		}
		return none;
	}
	/// <summary>
	/// Setting phase 100 stops both the start-tap check and platform spawning. The 0.5 s delay is
	/// counted down at the end of Update, which then returns to phase 0.
	/// </summary>
	public void loose() { // On Loose
		loosetimer = 0.5f;
		phase = 100;
	}
	void Start () {
		phase = 0;
		ads = 0;
		passed = false;
		bestchanged = false;
		lastchanged = false;
		// A missing key reads as 0, so the defaults are written only on the very first launch.
		// After that, "firstplay" holds 100.
		if (PlayerPrefs.GetInt ("firstplay") != 100) { // First start
			PlayerPrefs.SetInt ("firstplay", 100);
			PlayerPrefs.SetInt ("bestscore", 0);
			PlayerPrefs.SetInt ("player", 1);
			PlayerPrefs.SetInt ("diamond", 0);
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.SetInt ("player1", 1);
		}

		if (PlayerPrefs.GetInt ("sound") == 1) { // Sound on
			icons [2].GetComponent<Image> ().sprite = icons [2].GetComponent<OnTouch> ().soundon;
		} else { // Sound off
			icons [2].GetComponent<Image> ().sprite = icons [2].GetComponent<OnTouch> ().soundoff;
		}

		canvas = GameObject.Find ("Canvas").GetComponent<Transform> ();
		plgroup = GameObject.Find ("platformsgroup").GetComponent<Transform> ();

		GameObject.Find ("bestscore").GetComponent<Text> ().text = "Best Score: " + PlayerPrefs.GetInt ("bestscore").ToString ();
		GameObject.Find ("diamondcount").GetComponent<Text> ().text = PlayerPrefs.GetInt ("diamond").ToString ();
		loosetimer = -100f;
	}

	void Update () {
		if (phase == 0) {
			// The i == 0 condition limits the loop to the first touch.
			for (int i = 0; i < Input.touchCount && i == 0; ++i) {
				if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					// Taps in the bottom fifth are ignored. On a 1920-high screen, that is y ≤
					// 384.
					if (Input.GetTouch (i).position.y > Screen.height / 5f && notther(i)) { // If Started
						phase = 1; // Change Phase To Starting
						score = 0; // Zero Score
						player.GetComponent<player> ().ongame = true; // Set Ongame True
						scoretext.SetActive (true); // Show Score
						// Clears the earned state so the video button can offer a reward again at
						// the next menu.
						videoad.GetComponent<earnbyvideo> ().seenone = false;
						videoad.GetComponent<Image> ().sprite = videoad.GetComponent<earnbyvideo> ().watchvideo;
						foreach (GameObject ico in icons) {
							ico.SetActive (false); // Buttons Set To False
						}
						player.GetComponent<player> ().touched (); // Set Jump
						// Random.Range with ints excludes the upper bound, so xpos runs from 0.20
						// to 0.80.
						float xpos = Random.Range (20, 81) / 100f; // X Position With Precent
						GameObject obj = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
						// Parenting to the canvas without keeping world position places the
						// platform in canvas space first; it is then moved into plgroup.
						obj.GetComponent<Transform> ().SetParent (canvas, false);
						obj.GetComponent<Transform> ().SetParent (plgroup);
						// Both platforms of a pair are centred 0.7 screen widths either side of
						// xpos, so the gap sits around xpos. For xpos 0.5 on a 1080-wide screen,
						// the centres are at x -216 and 1296.
						obj.GetComponent<RectTransform> ().position = new Vector3 ((xpos - 0.7f) * Screen.width, 0.7f * Screen.height);
						GameObject objx = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
						objx.GetComponent<Transform> ().SetParent (canvas, false);
						objx.GetComponent<Transform> ().SetParent (plgroup);
						objx.GetComponent<RectTransform> ().position = new Vector3 ((xpos + 0.7f) * Screen.width, 0.7f * Screen.height);
						// Each platform keeps a reference to its partner through other.
						obj.GetComponent<platform> ().other = objx;
						objx.GetComponent<platform> ().other = obj;
						xpos = Random.Range (20, 81) / 100f;
						GameObject objy = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
						objy.GetComponent<Transform> ().SetParent (canvas, false);
						objy.GetComponent<Transform> ().SetParent (plgroup);
						objy.GetComponent<RectTransform> ().position = new Vector3 ((xpos - 0.7f) * Screen.width, 0.3f * Screen.height);
						GameObject objz = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
						objz.GetComponent<Transform> ().SetParent (canvas, false);
						objz.GetComponent<Transform> ().SetParent (plgroup);
						objz.GetComponent<RectTransform> ().position = new Vector3 ((xpos + 0.7f) * Screen.width, 0.3f * Screen.height);
						objy.GetComponent<platform> ().other = objz;
						objz.GetComponent<platform> ().other = objy;
						xpos = Random.Range (20, 81) / 100f;
						GameObject objs = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
						objs.GetComponent<Transform> ().SetParent (canvas, false);
						objs.GetComponent<Transform> ().SetParent (plgroup);
						objs.GetComponent<RectTransform> ().position = new Vector3 ((xpos - 0.7f) * Screen.width, -0.1f * Screen.height);
						GameObject objw = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
						objw.GetComponent<Transform> ().SetParent (canvas, false);
						objw.GetComponent<Transform> ().SetParent (plgroup);
						objw.GetComponent<RectTransform> ().position = new Vector3 ((xpos + 0.7f) * Screen.width, -0.1f * Screen.height);
						objs.GetComponent<platform> ().other = objw;
						objw.GetComponent<platform> ().other = objs;
					} 
				}
			}
		}
		// Existing objects move up first, then the new row appears at -0.1 screen heights, where
		// the lowest starting row was placed.
		if (phase == 1 && passed) { // If Ball Passed A Platform
			foreach (GameObject o in FindObjectsOfType (typeof(GameObject))) {
				o.SendMessage ("goup", SendMessageOptions.DontRequireReceiver); // All Platforms Move Up
			}
			// The value runs from 1 to 100, so the check ≤ 35 gives a 35% chance of a diamond.
			int diamondexists = Random.Range (1, 101); 
			if (score <= 20) { // if Before 20 score
				// score/2 is integer division, so the random range widens with score while the
				// half-spread shrinks by score/200. At score 10, xpos falls in 0.15–0.85 and the
				// centres are 1.3 widths apart. At score 20, the range is 0.10–0.90 and the
				// centres are 1.2 widths apart.
				float xpos = Random.Range (20 - score / 2, 81 + score / 2) / 100f;
				GameObject objx = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
				// Unlike the opening rows, these platforms stay directly under the canvas rather
				// than plgroup.
				objx.GetComponent<Transform> ().SetParent (canvas, false);
				objx.GetComponent<RectTransform> ().position = new Vector3 ((xpos - 0.7f + score / 200f) * Screen.width, -0.1f * Screen.height);
				GameObject objy = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
				objy.GetComponent<Transform> ().SetParent (canvas, false);
				objy.GetComponent<RectTransform> ().position = new Vector3 ((xpos + 0.7f - score / 200f) * Screen.width, -0.1f * Screen.height);
				objx.GetComponent<platform> ().other = objy;
				objy.GetComponent<platform> ().other = objx;
				if (diamondexists <= 35) { // Probability With Percent
					GameObject objz = Instantiate (diamond, Vector3.zero, Quaternion.identity) as GameObject;
					objz.GetComponent<Transform> ().SetParent (canvas, false);
					objz.GetComponent<RectTransform> ().position = new Vector3 (xpos * Screen.width, -0.1f * Screen.height);
					// Parenting the diamond to the left platform makes it follow that platform's
					// movement.
					objz.GetComponent<Transform> ().SetParent (objx.GetComponent<RectTransform> ()); // Set To objx transform for Update Position
				}
			} else { // After 20 Score
				// From score 21 on, the range and spread stay at the values reached at score 20.
				float xpos = Random.Range (10, 91) / 100f;
				GameObject objx = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
				objx.GetComponent<Transform> ().SetParent (canvas, false);
				objx.GetComponent<RectTransform> ().position = new Vector3 ((xpos - 0.6f) * Screen.width, -0.1f * Screen.height);
				GameObject objy = Instantiate (platform, Vector3.zero, Quaternion.identity) as GameObject;
				objy.GetComponent<Transform> ().SetParent (canvas, false);
				objy.GetComponent<RectTransform> ().position = new Vector3 ((xpos + 0.6f) * Screen.width, -0.1f * Screen.height);
				objx.GetComponent<platform> ().other = objy;
				objy.GetComponent<platform> ().other = objx;
				if (diamondexists <= 35) {
					GameObject objz = Instantiate (diamond, Vector3.zero, Quaternion.identity) as GameObject;
					objz.GetComponent<Transform> ().SetParent (canvas, false);
					objz.GetComponent<RectTransform> ().position = new Vector3 (xpos * Screen.width, -0.1f * Screen.height);
					objz.GetComponent<Transform> ().SetParent (objx.GetComponent<RectTransform> ());
				}
			}
			// Incremented after spawning, so the row's spacing uses the score from before this
			// pass.
			score++;
			scoretext.GetComponent<Text> ().text = score.ToString ();
			passed = false;
		}
		// Raised when a lose ends; the label is refreshed on the next frame.
		if (bestchanged) { // this for new game
			bestchanged = false;
			GameObject.Find ("bestscore").GetComponent<Text> ().text = "Best Score: " + PlayerPrefs.GetInt ("bestscore").ToString ();
		}
		if (lastchanged) { // this for new game
			lastchanged = false;
			// score still holds the finished run's value here, because it is only reset to 0 when
			// the next run starts.
			GameObject.Find ("lastscore").GetComponent<Text> ().text = "Last Score: " + score.ToString ();
		}

		// These blocks run every frame of a run while score equals the value. That holds the alpha
		// at 0 and the timer at 1 until score changes.
		if (phase == 1 && score == 10) {
			bg2timer = 1f;
			maincamera.backgroundColor = new Color (231f / 255f, 232f / 255f, 233f / 255f);
			GameObject.Find ("bg").GetComponent<Image> ().sprite = bg2;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = 0f;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		// Sprites cycle bg2, bg3, bg1 at 10, 20, 30 and again at 40, 50, 60. No further change
		// happens after 60.
		if (phase == 1 && score == 20) {
			bg3timer = 1f;
			maincamera.backgroundColor = new Color (107f / 255f, 245f / 255f, 251f / 255f);
			GameObject.Find ("bg").GetComponent<Image> ().sprite = bg3;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = 0f;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		if (phase == 1 && score == 30) {
			bg1timer = 1f;
			maincamera.backgroundColor = new Color (138f / 255f, 1f, 139f / 255f);
			GameObject.Find ("bg").GetComponent<Image> ().sprite = bg1;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = 0f;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		if (phase == 1 && score == 40) {
			bg2timer = 1f;
			maincamera.backgroundColor = new Color (231f / 255f, 232f / 255f, 233f / 255f);
			GameObject.Find ("bg").GetComponent<Image> ().sprite = bg2;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = 0f;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		if (phase == 1 && score == 50) {
			bg3timer = 1f;
			maincamera.backgroundColor = new Color (107f / 255f, 245f / 255f, 251f / 255f);
			GameObject.Find ("bg").GetComponent<Image> ().sprite = bg3;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = 0f;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		if (phase == 1 && score == 60) {
			bg1timer = 1f;
			maincamera.backgroundColor = new Color (138f / 255f, 1f, 139f / 255f);
			GameObject.Find ("bg").GetComponent<Image> ().sprite = bg1;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = 0f;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		// While a timer is positive, each frame adds deltaTime to the alpha, so a 1 s timer takes
		// the alpha from 0 to about 1. If two timers overlap, the alpha rises twice as fast.
		if (bg1timer > 0) { // Appear Background With This
			bg1timer -= Time.deltaTime;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = bgcolor.a + Time.deltaTime;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		if (bg2timer > 0) { // Appear Background With This
			bg2timer -= Time.deltaTime;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = bgcolor.a + Time.deltaTime;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		if (bg3timer > 0) { // Appear Background With This
			bg3timer -= Time.deltaTime;
			Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
			bgcolor.a = bgcolor.a + Time.deltaTime;
			GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
		}
		if (loosetimer != -100f) { // If Loose
			if (loosetimer > 0) { // if Loose Just
				loosetimer -= Time.deltaTime;
			} else { // If The loosetimer end
				// Counts this loss toward the video threshold.
				ads++;
				// At score 10, a video is tried from the sixth counted loss; at 16, from the
				// fourth; at 30 or more, on any loss. If no video is loaded, ads is not reset, so
				// the next loss tries again.
				if (((score <= 15 && ads >= 6) || (score > 15 && ads >= 4)) || score >= 30) { // Give Ad own Scores
					if (Appodeal.isLoaded (Appodeal.REWARDED_VIDEO)) {
						Appodeal.show (Appodeal.REWARDED_VIDEO);
						ads = 0;
					}
				}
				loosetimer = -100;
				phase = 0; // For Normal State
				lastchanged = true;
				foreach (GameObject ico in icons) {
					ico.SetActive (true);
				}
				// Only a higher score is saved. bestchanged makes the next frame refresh the
				// label.
				if (score > PlayerPrefs.GetInt ("bestscore")) { // If Score Bigger Than Best Score
					PlayerPrefs.SetInt ("bestscore", score);
					bestchanged = true;
				}
				scoretext.GetComponent<Text> ().text = 0.ToString ();
				scoretext.SetActive (false);
				// Stops any fade in progress so it can't raise the alpha after the reset below.
				bg1timer = 0;
				bg2timer = 0;
				bg3timer = 0;
				// The menu always shows bg1 at full opacity over the camera colour that scores 10
				// and 40 also use.
				maincamera.backgroundColor = new Color (231f / 255f, 232f / 255f, 233f / 255f);
				GameObject.Find ("bg").GetComponent<Image> ().sprite = bg1;
				Color bgcolor = GameObject.Find ("bg").GetComponent<Image> ().color;
				bgcolor.a = 1f;
				GameObject.Find ("bg").GetComponent<Image> ().color = bgcolor;
			}
		}
	}
}
