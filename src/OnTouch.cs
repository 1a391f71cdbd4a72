/*
 * Handles taps on one menu button, choosing the action by substring of the object's name: rate in
 * the store, toggle sound, open the shop, or share the best score through an Android send intent.
 * Taps are only handled while the Robot object's phase is 0, and a click sound plays after any
 * accepted tap when sound is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnTouch : MonoBehaviour {
    public GameObject shopback;
    public GameObject shop;
    public Sprite soundon, soundoff;

    /// <summary>
    /// Builds a plain-text ACTION_SEND intent with subject and text extras and starts it from the
    /// current Unity activity, so Android chooses the receiving app.
    /// </summary>
    public void DoShare(string text, string subject)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        var action = intentClass.GetStatic<string>("ACTION_SEND");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", action);
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        var extraSubject = intentClass.GetStatic<string>("EXTRA_SUBJECT");
        var extraText = intentClass.GetStatic<string>("EXTRA_TEXT");
        intent.Call<AndroidJavaObject>("putExtra", extraSubject, subject);
        intent.Call<AndroidJavaObject>("putExtra", extraText, text);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject  currentActivity =   unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intent);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Only phase 0 accepts taps; opening the shop sets phase 2, which stops every button of
        // this kind from responding.
        if (GameObject.Find("Robot").GetComponent<Robot>().phase == 0)
        {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
               
                // The hit test uses the anchor rectangle scaled to screen pixels, so it matches
                // the button only when its rect is stretched to its anchors; touches count on
                // release.
                if (Input.GetTouch(i).position.x < GetComponent<RectTransform>().anchorMax.x*Screen.width)
                {
                    if (Input.GetTouch(i).position.x > GetComponent<RectTransform>().anchorMin.x*Screen.width)
                    {
                        if (Input.GetTouch(i).position.y > GetComponent<RectTransform>().anchorMin.y*Screen.height)
                        {
                            if (Input.GetTouch(i).position.y < GetComponent<RectTransform>().anchorMax.y*Screen.height)
                            {
                              
                                // The checks are independent substrings, so a name matching
                                // several runs each action in turn.
                                if (name.IndexOf("star.btn") != -1)
                                {
                                    Application.OpenURL("market://details?id=" + Application.identifier);
                                }
                                if (name.IndexOf("sound.btn") != -1)
                                {
                                    // Sound is stored as 1 or -1; any other value, including an
                                    // unset key reading 0, counts as off, and the tap switches it
                                    // on.
                                    if (PlayerPrefs.GetInt("sound") == 1)
                                    {
                                        PlayerPrefs.SetInt("sound", -1);
                                        GetComponent<Image>().sprite = soundoff;
                                    }
                                    else
                                    {
                                        PlayerPrefs.SetInt("sound", 1);
                                        GetComponent<Image>().sprite = soundon;
                                    }
                                }
                                if (name.IndexOf("shop") != -1)
                                {
                                    shop.SetActive(true);
                                    GameObject.Find("Robot").GetComponent<Robot>().phase = 2;
                                   
                                    shopback.GetComponent<shopback>().enabledagain=true;
                                }
                                if (name.IndexOf("share") != -1)
                                {
                                    DoShare("Beat my high score of "+PlayerPrefs.GetInt("bestscore").ToString()+" On Falling Bird. Available on googleplay", "Falling Bird (Norreria Studios)");
                                }
                            
                                // Runs after the toggle, so switching sound on plays the click and
                                // switching it off stays silent.
                                if (PlayerPrefs.GetInt("sound") == 1)
                                {
                                    GameObject.Find("button.au").GetComponent<AudioSource>().Play();
                                }
                            }
                        }
                    }
                }
            }
        }
        }
	}
}
