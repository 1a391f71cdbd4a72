/*
 * Drives the rewarded-video button on the menu through the Appodeal rewarded-video API, reading
 * Robot.phase each frame. In phase 0 it grows the button in once a video is loaded, and a tap
 * inside the button's anchor rectangle shows the video. A video finished after that tap adds 10 to
 * the "diamond" PlayerPrefs value and resets Robot.ads. Outside phase 0 the button is hidden, and
 * notnowtimer rises once per return to the menu. The button only shows after enough returns.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class earnbyvideo : MonoBehaviour, IRewardedVideoAdListener { // To Can Use Video
	public float timer; // Timer For See Video Button
	public float notnowtimer; // Timer For Try For Again See Video Button
	public Sprite plusten; // If User See A Video
	public Sprite watchvideo; // If User Not See A Video
	public bool seenone; 
	public bool ongame; // If In Game Bool
	public bool notnow; // If User Dont Wont See Video
	public bool isshowingrewarded; // If User Watching Video Now

	public void onRewardedVideoLoaded() {
		// Scale starts at 0 and grows by 4/3 per second, reaching 1 after the 0.75 s of timer.
		timer = 0.75f;
		GetComponent<Transform> ().localScale = Vector3.zero;
		GetComponent<Image> ().sprite = watchvideo;
	}
	public void onRewardedVideoFailedToLoad() {
		print ("Video failed");
	}
	public void onRewardedVideoShown() {
		print ("Video shown");
	}
	public void onRewardedVideoClosed() {
		isshowingrewarded = false;
		// Refreshes the label with the stored count, which onRewardedVideoFinished may have
		// raised.
		GameObject.Find ("diamondcount").GetComponent<Text> ().text = PlayerPrefs.GetInt ("diamond").ToString ();
	}
	public void onRewardedVideoFinished(int amount, string name) {
		// Only videos started by tapping this button pay out, not the one Robot shows after a
		// loss.
		if (isshowingrewarded == true) {
			GetComponent<Image> ().sprite = plusten;
			PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") + 10);
			GameObject.Find ("Robot").GetComponent<Robot> ().ads = 0;
			seenone = true;
			isshowingrewarded = false;
			// After a reward, three more returns to the menu are needed before the button is
			// offered again.
			notnowtimer = 0;
		}
	}

	// Use this for initialization
	void Start () {
		notnow = false;
		isshowingrewarded = false;
		notnowtimer = 2f;
		timer = 0f;
		string appKey = "YOUR_APPODEAL_APP_KEY";

		Appodeal.disableLocationPermissionCheck ();
		Appodeal.initialize (appKey, Appodeal.REWARDED_VIDEO);
		Appodeal.setRewardedVideoCallbacks (this);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameObject.Find ("Robot").GetComponent<Robot> ().phase == 0) {
			// After a reward, seenone keeps the button visible with the plusten sprite even when
			// no video is loaded.
			if (!Appodeal.isLoaded (Appodeal.REWARDED_VIDEO) && !seenone) {
				GetComponent<Transform> ().localScale = Vector3.zero;
			}
			// Starting from 2, notnowtimer reaches 3 after the first game ends, so the button
			// never shows on the first menu.
			if (Appodeal.isLoaded (Appodeal.REWARDED_VIDEO) && notnowtimer >= 3f) {
				if (timer > 0f) {
					timer -= Time.deltaTime;
					GetComponent<Transform> ().localScale += new Vector3 (Time.deltaTime, Time.deltaTime) * 4f / 3f;
				} else {
					GetComponent<Transform> ().localScale = Vector3.one;
				}
			}
			for (int i = 0; i < Input.touchCount; ++i) {
				if (Input.GetTouch (i).phase == TouchPhase.Ended) {
					if (Appodeal.isLoaded (Appodeal.REWARDED_VIDEO) && notnowtimer >= 3f) {
						if (Input.GetTouch (i).position.x < GetComponent<RectTransform> ().anchorMax.x * Screen.width) {
							if (Input.GetTouch (i).position.x > GetComponent<RectTransform> ().anchorMin.x * Screen.width) {
								if (Input.GetTouch (i).position.y > GetComponent<RectTransform> ().anchorMin.y * Screen.height) {
									if (Input.GetTouch (i).position.y < GetComponent<RectTransform> ().anchorMax.y * Screen.height) {
										isshowingrewarded = true;
										Appodeal.show (Appodeal.REWARDED_VIDEO);
									}
								}
							}
						}
					}
				}
			}
			if (notnow) {
				// notnow is cleared right away, so each stay outside phase 0 adds exactly one.
				notnowtimer++;
				notnow = false;
			}
		} else {
			notnow = true;
			GetComponent<Transform> ().localScale = Vector3.zero;
		}
	}
}
