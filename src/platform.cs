/*
 * Drives one platform of a pair, where `other` is its partner and the two share a direction so
 * they slide together. On the first physics step each platform uses its random chance and the
 * Robot score to decide whether it moves. A moving platform bounces between half a screen width
 * past either edge and halts while it is closing in on its partner. goup lifts the platform for
 * half a second and loose destroys it, with -10 and -100 in the timers serving as state markers.
 */
using UnityEngine;

public class platform : MonoBehaviour {
	private float gouptimer;
	private float loosetimer;
	private float distance;
	private float stopper;

	public float chance;
	public float speed;
	public float dirctioin;

	public GameObject other;

	private bool isstatic;
	private bool firstupdate;

	public void goup(){
		if (gouptimer != -10)
			gouptimer = 0.5f;
	}

	public void loose(){
		loosetimer = 0.5f;
		gouptimer = -10;
	}

	void Start () {
		this.GetComponent<Transform> ().SetParent (GameObject.Find ("platformsgroup").GetComponent<Transform> (), true);
		this.GetComponent<BoxCollider2D> ().size = new Vector2(Screen.width*0.9f, Screen.height*0.04f);
		gouptimer = -100;
		loosetimer = -100;
		// This is the integer overload of Random.Range, so chance is a whole number from 1 to 100.
		chance = Random.Range (1, 101);
		firstupdate = true;
		isstatic = true;
		dirctioin = 1;
		stopper = 1;
	}

	void FixedUpdate () {
		if (firstupdate) {
			firstupdate = false;
			// The gap to keep is the current horizontal separation plus 4% of the screen width,
			// read before any sliding starts.
			distance = Mathf.Abs(this.GetComponent<Transform> ().position.x - other.GetComponent<Transform> ().position.x) + 0.04f * Screen.width;
				
			if (GameObject.Find ("Robot").GetComponent<Robot> ().score <= 15) {
					// The threshold falls as the score rises: at score 5, a chance of 85 or more
					// on either platform frees it. The nudge below then pushes this platform 2% of
					// the screen width further outward.
					if (chance >= 90 - GameObject.Find ("Robot").GetComponent<Robot> ().score || other.GetComponent<platform>().chance >= 90 - GameObject.Find ("Robot").GetComponent<Robot> ().score) {
						isstatic = false;

						if(this.GetComponent<Transform>().position.x > Screen.width/2f)
							this.GetComponent<Transform> ().position += new Vector3(Screen.width/100f*2, 0, 0);
						else
							this.GetComponent<Transform> ().position -= new Vector3(Screen.width/100f*2, 0, 0);
					}
			} else if(chance >= 75 || other.GetComponent<platform>().chance >= 75){
				isstatic = false;

				if(this.GetComponent<Transform>().position.x > Screen.width/2f)
					this.GetComponent<Transform> ().position += new Vector3(Screen.width/100f*2, 0, 0);
				else
					this.GetComponent<Transform> ().position -= new Vector3(Screen.width/100f*2, 0, 0);
			}
				
		}

		if (!isstatic) {
			if (this.GetComponent<Transform> ().position.x >= Screen.width * 1.5f) {
				dirctioin = -1;

				other.GetComponent<platform> ().dirctioin = dirctioin;
			}

			if (this.GetComponent<Transform> ().position.x <= Screen.width * -0.5f) {
				dirctioin = 1;

				other.GetComponent<platform> ().dirctioin = dirctioin;
			}
		
			// Inside the gap and heading toward the partner, stopper 0 freezes this platform so
			// the partner moves away first.
			if (Mathf.Abs (this.GetComponent<Transform> ().position.x - other.GetComponent<Transform> ().position.x) < distance) {

				if ((dirctioin == -1 && this.GetComponent<Transform> ().position.x > other.GetComponent<Transform> ().position.x) || (dirctioin == 1 && this.GetComponent<Transform> ().position.x < other.GetComponent<Transform> ().position.x))
					stopper = 0;
				else
					stopper = 1;
				
			} else
				stopper = 1;

			this.GetComponent<Transform> ().position += new Vector3 ((Time.deltaTime * Screen.width / 100 * speed * dirctioin) * stopper, 0, 0);
		}
		
		// Rising lasts 0.5 s at 0.8 screen heights per second; -10, set by loose, stops it from
		// running.
		if (gouptimer != -100 && gouptimer != -10) {
			if (gouptimer >= 0) {
				gouptimer -= Time.deltaTime;
				this.GetComponent<Transform> ().position += new Vector3 (0, Screen.height * 0.4f * Time.deltaTime * 2, 0);
			} else {
				gouptimer = -100;
				if (this.GetComponent<Transform> ().position.y > Screen.height * 1.05f)
					Destroy (this.gameObject);
			}
		}

		// Destroys the platform 0.5 s after loose is called.
		if (loosetimer != -100) {
			if (loosetimer > 0)
				loosetimer -= Time.deltaTime;
			else {
				loosetimer = -100;
				Destroy (this.gameObject);
			}
		}
	}
}
