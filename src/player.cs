/*
 * Controls the player character. While ongame is set, it crosses the screen under gravity, jumps
 * on touch or via touched, flips at the side edges and leaves a trail of motor objects. When not
 * in a run, it bobs near its start position. oncollision ends a run by sending loose to every
 * active object, freezing the body and arming a 0.5 s reset, while firstongame makes the next run
 * restore velocity, gravity and position. Timers use -100 to mean idle, and the Robot's passed
 * flag is raised while the player is below 70% of the screen height.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class player : MonoBehaviour {
	public GameObject motor;

	public bool ongame;
	public bool firstongame;

	private int rotation;

	public int sprite;

	private float upfreeze;
	private float delayer;
	private float touchdelayer;
	private float changesprite;
	private float gouptimer;
	private float collisiondelayer;
	private float idletimer;
	private float motortimer;
	private float motorenable;
	private float loosetimer;

	private Vector3 firstplace;

	public Sprite[] up;
	public Sprite[] down;

	/// <summary>
	/// Performs the same jump as the touch loop in FixedUpdate: horizontal speed set by facing,
	/// tilt to 25 or 335 degrees, an upward force, the up sprite and 0.4 s of motor trail.
	/// </summary>
	public void touched(){
		changesprite = 0.3f;

		touchdelayer = 0.15f;
		upfreeze = 0.5f;
		if (rotation == 1) {
			this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Screen.width / 2.5f, 0);
			this.GetComponent<Transform> ().eulerAngles = new Vector3 (0, 0, 25);
		} else {
			this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-Screen.width / 2.5f, 0);
			this.GetComponent<Transform> ().eulerAngles = new Vector3 (0, 0, 335);
		}	
		this.GetComponent<Rigidbody2D> ().AddForce(new Vector2(0, Screen.height * 30));

		this.GetComponent<Image> ().sprite = up[sprite];

		motorenable = 0.4f;

		if (PlayerPrefs.GetInt ("sound") == 1)
			GameObject.Find ("jump.au").GetComponent<AudioSource> ().Play ();
	}

	public void goup(){
		gouptimer = 0.5f;
	}

	/// <summary>
	/// Every active object receives loose, so the platforms destroy themselves; collisiondelayer
	/// then gives 0.6 s before another contact can end a run.
	/// </summary>
	public void oncollision(){
		foreach (GameObject o in FindObjectsOfType(typeof(GameObject))){
			o.SendMessage("loose", SendMessageOptions.DontRequireReceiver);
		}
				
		this.GetComponent<Rigidbody2D>().gravityScale = 0;
		this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

		firstongame = true;
		ongame = false;

		collisiondelayer = 0.6f;

		gouptimer = -100;

		loosetimer = 0.5f;

		if (PlayerPrefs.GetInt ("sound") == 1)
			GameObject.Find ("notenoughmoney.au").GetComponent<AudioSource> ().Play ();
	}

	void Start () {
		ongame = false;
		firstongame = true;
		upfreeze = 0.5f;
		rotation = 1;
		gouptimer = -100;
		delayer = 1;
		// The collider radius scales with the anchor width and the screen height, so it tracks the
		// sprite size at any resolution.
		this.gameObject.GetComponent<CircleCollider2D> ().radius = (this.GetComponent<RectTransform> ().anchorMax.x - this.GetComponent<RectTransform> ().anchorMin.x) * Screen.height * 0.16f;
		touchdelayer = 0.15f;
		changesprite = -100;
		firstplace = this.GetComponent<Transform> ().position;
		collisiondelayer = 0.2f;
		idletimer = 1;
		sprite = PlayerPrefs.GetInt ("player");

		motortimer = 0.1f;

		loosetimer = -100;
	}

	void FixedUpdate () {
		if (ongame) {
			// This runs once per run; setting idletimer to 1.5 adds a 0.5 s pause before the idle
			// bob that follows the run.
			if (firstongame) {
				this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Screen.width / 2.5f, 0);
				this.GetComponent<Rigidbody2D> ().gravityScale = Screen.height / 25f * 5;
				idletimer = 1.5f;

				this.GetComponent<Transform> ().position = firstplace;

				firstongame = false;
			}


			upfreeze -= Time.deltaTime;

			// Once upfreeze runs out, the nose turns downward at 120 degrees per second until it
			// passes 270 when facing right, or 90 when facing left.
			if (rotation == 1) {
				if ((this.GetComponent<Transform> ().eulerAngles.z >= 270 || this.GetComponent<Transform> ().eulerAngles.z <= 25) && upfreeze <= 0)
					this.GetComponent<Transform> ().Rotate (new Vector3 (0, 0, -120 * Time.deltaTime));
			} else {
				if ((this.GetComponent<Transform> ().eulerAngles.z <= 90 || this.GetComponent<Transform> ().eulerAngles.z >= 335) && upfreeze <= 0)
					this.GetComponent<Transform> ().Rotate (new Vector3 (0, 0, 120 * Time.deltaTime));
			}

			touchdelayer -= Time.deltaTime;

			// Only the if statement belongs to this loop. Because touchdelayer is reset to 0.15
			// after the first jump, other touches in the same step do nothing, and the blocks
			// below run once per step.
			for (int i = 0; i < Input.touchCount; i++) 
					if (touchdelayer <= 0) {
						changesprite = 0.3f;

						touchdelayer = 0.15f;
						upfreeze = 0.5f;
						if (rotation == 1) {
							this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Screen.width / 2.5f, 0);
							this.GetComponent<Transform> ().eulerAngles = new Vector3 (0, 0, 25);
						} else {
							this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-Screen.width / 2.5f, 0);
							this.GetComponent<Transform> ().eulerAngles = new Vector3 (0, 0, 335);
						}	
						this.GetComponent<Rigidbody2D> ().AddForce(new Vector2(0, Screen.height * 30));

						this.GetComponent<Image> ().sprite = up[sprite];

						motorenable = 0.4f;

						if (PlayerPrefs.GetInt ("sound") == 1)
							GameObject.Find ("jump.au").GetComponent<AudioSource> ().Play ();
				}
				// The down sprite returns 0.3 s after a jump.
				if (changesprite != -100) {
					if (changesprite > 0) 
						changesprite -= Time.deltaTime;
					else {
						this.GetComponent<Image> ().sprite = down[sprite];
						changesprite = -100;
					}
				}
				// The side walls sit at 5% and 95% of the screen width. Hitting one reverses
				// horizontal speed, mirrors scale and angle (z becomes 360 - z) and switches
				// facing.
				if (this.GetComponent<Transform> ().position.x < 0.05f * Screen.width) {
					this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Screen.width / 2.5f, this.GetComponent<Rigidbody2D> ().velocity.y);
					this.GetComponent<Transform> ().localScale = new Vector3 (this.GetComponent<Transform> ().localScale.x * -1, 1, 0);
					this.GetComponent<Transform> ().eulerAngles = new Vector3 (0, 0, 360-this.GetComponent<Transform>().eulerAngles.z);
					rotation = 1;
				}
				if (this.GetComponent<Transform> ().position.x > 0.95f * Screen.width) {
					this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-Screen.width / 2.5f, this.GetComponent<Rigidbody2D> ().velocity.y);
					this.GetComponent<Transform> ().localScale = new Vector3 (this.GetComponent<Transform> ().localScale.x * -1, 1, 0);
					this.GetComponent<Transform> ().eulerAngles = new Vector3 (0, 0, 360-this.GetComponent<Transform>().eulerAngles.z);
					rotation = -1;
				}
				if (gouptimer != -100) {
					if (gouptimer >= 0) {
						this.GetComponent<Transform> ().position += new Vector3 (0, Screen.height * 0.4f * Time.deltaTime * 1.5f, 0);
						gouptimer -= Time.deltaTime;
					} else
						gouptimer = -100;
				}
				// motorenable drains only while motortimer is running, so a jump's 0.4 yields
				// about four motor objects, one every 0.1 s.
				if (motortimer > 0) {
					motortimer -= Time.deltaTime;
					motorenable -= Time.deltaTime;
				} else {
					if (motorenable > 0) {
						GameObject motor1 = Instantiate (motor, Vector3.zero, Quaternion.identity) as GameObject;
						motor1.GetComponent<Transform> ().SetParent (GameObject.Find ("motorsgroup").GetComponent<Transform> (), false);
						motor1.GetComponent<Transform> ().position = this.GetComponent<Transform> ().position;
						motortimer = 0.1f;
					}
				}

				// passed is set at most once per second.
				delayer -= Time.deltaTime;
				if (this.GetComponent<Transform> ().position.y < 0.7f * Screen.height && delayer <= 0) {
					GameObject.Find ("Robot").GetComponent<Robot> ().passed = true;
					delayer = 1;
				}

				if (collisiondelayer > 0)
					collisiondelayer -= Time.deltaTime;

				// Leaving the screen vertically ends the run the same way a hit does.
				if (this.GetComponent<Transform> ().position.y > Screen.height * 1.5f || this.GetComponent<Transform> ().position.y < 0)
					oncollision ();

		} else {
			// After the 0.5 s set by oncollision, the player returns to its start, clears its tilt
			// and faces right again.
			if (loosetimer != -100) {
				if (loosetimer > 0)
					loosetimer -= Time.deltaTime;
				else {
					loosetimer = -100;

					this.GetComponent<Transform> ().position = firstplace;
					this.GetComponent<Transform> ().rotation = Quaternion.identity;

					if(rotation == -1){
						rotation = 1;
						this.GetComponent<Transform> ().localScale = new Vector3 (this.GetComponent<Transform> ().localScale.x * -1, 1, 0);
					}
				}
			}

			// Idle bob: above 1 the timer only counts down. From 1 to 0.5 the player sinks at 15%
			// of screen height per second with the up sprite, and from 0.5 to 0 it rises with the
			// down sprite, then snaps back and restarts.
			if (idletimer > 1)
				idletimer -= Time.deltaTime;

			if (idletimer > 0.5f && idletimer <= 1) {
				this.GetComponent<Transform> ().position -= new Vector3 (0, Screen.height * 0.15f * Time.deltaTime, 0);
				this.GetComponent<Image> ().sprite = up[sprite];
				idletimer -= Time.deltaTime;
			}

			if (idletimer <= 0.5f && idletimer > 0) {
				this.GetComponent<Transform> ().position += new Vector3 (0, Screen.height * 0.15f * Time.deltaTime, 0);
				this.GetComponent<Image> ().sprite = down[sprite];
				idletimer -= Time.deltaTime;
			}

			if (idletimer <= 0) {
				this.GetComponent<Transform> ().position = firstplace;
				idletimer = 1;
			}
		}
	}

	/// <summary>
	/// Both staying contact and new contact end the run once collisiondelayer has expired.
	/// </summary>
	void OnCollisionStay2D (Collision2D coll){
		if (collisiondelayer <= 0) 
			oncollision ();
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (collisiondelayer <= 0)
			oncollision ();
	}
}
