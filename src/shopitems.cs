/*
 * Runs one character tile in the shop. Each tile places itself in a two-column grid by its number,
 * scrolls up and down with touch drags, and turns a tap into either selecting an owned character
 * or buying one with diamonds. The chosen character is stored under "player", ownership under
 * "player" plus number, and the balance under "diamond". startagain resets layout and highlights
 * like Start but keeps bought and firsty, and a shared shopback's isending flag blocks taps while
 * the shop closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopitems : MonoBehaviour {

	public GameObject getback;
	public GameObject diamonpic;
	public GameObject pricetext;
	public Image ontouch;
	public Image selected;
	public Image thesprite;
	public Sprite up, down;
	public int number;
	public int price;
	/// <summary>
	/// Lets the touch highlight fade out only once after a finger leaves the tile.
	/// </summary>
	bool avoidrepeat;
	bool bought;

	float spritetimer;
	float firsty;

	/// <summary>
	/// Countdown in seconds, reset by every drag; taps only act once it reaches zero, so a scroll
	/// is not read as a tap.
	/// </summary>
	float ischangingposition;
	public void startagain () {
	avoidrepeat = true;	
		ischangingposition = 0.5f;
	Color al = selected.color;
		al.a = 0;
		ontouch.color = al;
		if(PlayerPrefs.GetInt("player") == number){
			al.a = 1;
		}
		selected.color = al;

		if(number%2 == 1){
		// Odd numbers go in the left column and even numbers in the right, so tiles 1 and 2 share
		// a row: for 1, y = height*(1-(12.5*1+12.5)/100) = 0.75*height, and for 2,
		// (100-(12.5*1+12.5))/100 also gives 0.75.
		transform.position =new Vector3(Screen.width * 27.5f/100, Screen.height*(1-(12.5f*((number/2f)+0.5f)+12.5f)/100), 0f);
		}else {
			transform.position = new Vector3( Screen.width * 72.5f / 100 ,Screen.height*(100-(12.5f*((number/2f)) + 12.5f))/100,0f); 
		}
		thesprite.sprite = up;
	}
	void Start () {
		avoidrepeat = true;	
		Color al = selected.color;
		al.a = 0;
		ontouch.color = al;
		if(PlayerPrefs.GetInt("player") == number){
			al.a = 1;
		}
		selected.color = al;
		if(PlayerPrefs.GetInt("player"+number.ToString())==1){
			pricetext.SetActive(false);
			diamonpic.SetActive(false);
			bought = true;
		}else{
			pricetext.GetComponent<Text>().text=price.ToString();
			bought = false;
		}
		if(number%2 == 1){
			transform.position =new Vector3(Screen.width * 27.5f/100, Screen.height*(1-(12.5f*((number/2f)+0.5f)+12.5f)/100), 0f);
		}else {
			transform.position = new Vector3( Screen.width * 72.5f / 100 ,Screen.height*(100-(12.5f*((number/2f)) + 12.5f))/100,0f); 
		}
		// Scroll limits are measured from this starting height.
		firsty = transform.position.y;
		thesprite.sprite = up;
		ischangingposition = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ischangingposition>0){
			ischangingposition-=Time.deltaTime;
		}

		for (var i = 0; i < Input.touchCount; ++i) {

			// The tile moves with the finger, the delta scaled by 10, while it is between 0 and
			// 0.45 screen heights above firsty, or when the drag heads back toward that range; the
			// check runs before the move.
			if((transform.position.y-firsty >=0 || Input.GetTouch(i).deltaPosition.y >0) && (transform.position.y-firsty <=0.45f*Screen.height || Input.GetTouch(i).deltaPosition.y <0)){
				transform.position+=new Vector3(0,Input.GetTouch(i).deltaPosition.y*10,0);
				if(Input.GetTouch(i).deltaPosition.y !=0){
					ischangingposition = 0.5f;
				}
			}

			{
			
				float x =transform.position.x/(Screen.width);
				float y = transform.position.y/(Screen.height);


				// The hit box is 35% of the screen width by 10% of its height, centred on the
				// tile.
				if(Input.GetTouch(i).position.x > (x- 0.350f/2f)*Screen.width && Input.GetTouch(i).position.x < (x+0.350f/2f)*Screen.width && Input.GetTouch(i).position.y <  (y+ 0.1f/2f)*Screen.height && Input.GetTouch(i).position.y >  (y- 0.1f/2f)*Screen.height){
					avoidrepeat = true;
					Color cl = ontouch.color;
					cl.a = 0.35f ;
					ontouch.color = cl;
					if(Input.GetTouch(i).phase == TouchPhase.Ended && ischangingposition<=0 && !getback.GetComponent<shopback>().isending){
					if(bought){
							cl.a = 0f;
							ontouch.color = cl;
							// Clears the highlight on the previously chosen tile, found by name,
							// before saving the new choice.
							GameObject.Find("Player"+PlayerPrefs.GetInt("player").ToString()).GetComponent<shopitems>().selected.color = cl;
							PlayerPrefs.SetInt("player",number);
							GameObject.Find("player").GetComponent<player>().sprite = number;
							cl.a=1;
							selected.color=cl;
							getback.GetComponent<shopback>().endtimer = 0.5f;
							getback.GetComponent<shopback>().isending = true;

							if(PlayerPrefs.GetInt("sound")==1){GameObject.Find("button.au").GetComponent<AudioSource>().Play();}


						}

					else if(price<=PlayerPrefs.GetInt("diamond")){
					
						// Buying only spends diamonds and marks the tile owned; another tap is
						// needed to select it.
						PlayerPrefs.SetInt("diamond",PlayerPrefs.GetInt("diamond")-price);
						bought = true;
						GameObject.Find("diamondcount").GetComponent<Text>().text = PlayerPrefs.GetInt("diamond").ToString();
					
						PlayerPrefs.SetInt("player"+number.ToString(),1);
						pricetext.SetActive(false);
						diamonpic.SetActive(false);

					}else{
						
						if(PlayerPrefs.GetInt("sound")==1){GameObject.Find("notenoughmoney.au").GetComponent<AudioSource>().Play();}
					}
				}else if(Input.GetTouch(i).phase == TouchPhase.Ended && !getback.GetComponent<shopback>().isending){
					cl.a = 0f;
					ontouch.color = cl;
				}
			}else{
						if(avoidrepeat){avoidrepeat = false;
						Color al = ontouch.color;
						al.a = 0f;
						ontouch.color = al;}	
					}
		}

		}
		// Swaps between the up and down sprites every half second.
		spritetimer-=Time.deltaTime;
		if(spritetimer<=0){
			spritetimer = 0.5f;
			if(thesprite.sprite == up){
				thesprite.sprite = down;
			}else{
				thesprite.sprite = up;
			}
		}

	}
}
