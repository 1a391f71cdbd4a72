/*
 * Animates a player sprite that fades, shrinks and spins for 0.6 seconds, then destroys itself.
 * Start resets scale to 1 and picks the sprite by the saved player index; goup restarts a separate
 * 0.5 second rising timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Motor : MonoBehaviour {
    public Sprite [] sprite;
   
    float timer;
    float gouptimer;
    public void goup()
    {
        gouptimer = 0.5f;
    }
	void Start () {
       
        timer = 0.6f;
        GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        GetComponent<Image>().sprite = sprite[PlayerPrefs.GetInt("player")];
	}
	
	// Update is called once per frame
	void Update () {
        if (timer > 0)
        {
           
            timer -= Time.deltaTime;
            Color c = GetComponent<Image>().color;
            // Alpha falls at half the frame time, so it drops by about 0.3 over the 0.6 second
            // life.
            c.a -= Time.deltaTime/2;
            GetComponent<Image>().color = c;
            GetComponent<Transform>().localScale -= new Vector3(Time.deltaTime, Time.deltaTime, 0);
            GetComponent<Transform>().Rotate(new Vector3(0, 0, Time.deltaTime * -90));
        }
        else
        {
            Destroy(gameObject);
            
        }
      
        if (gouptimer != -100)
        {
            if (gouptimer >= 0)
            {
                gouptimer -= Time.deltaTime;
                // Rises 0.8 screen heights per second, so about 0.4 screen heights over one goup.
                GetComponent<Transform>().position += new Vector3(0, (Screen.height*0.4f) * (Time.deltaTime)*2, 0);
            }
            else
            {
                gouptimer = -100;
               
                if (GetComponent<Transform>().position.y > Screen.height * 1.2f)
                {
                    Destroy(gameObject);
                }
            }
        }
	}
}
