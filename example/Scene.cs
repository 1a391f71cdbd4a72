// Does the engine's part of starting the game: builds the scene that the scripts find by name and
// wire through public fields, as a Unity scene would hold it, with placeholder sprites named after
// their role (no art). Anchors are screen fractions and each position is its anchors' centre.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.Reset empties the scene first, so Load can build a fresh one each time it is called. The
/// screen size must be set before any Place call, because Place turns anchor fractions into pixels
/// with it.
/// </summary>
public static class Scene {
	public static void Load () {
		Engine.Reset ();
		Screen.width = 1080;
		Screen.height = 1920;

		// Robot comes first, so that its Start writes the defaults before the others read them.
		Robot robot = new GameObject ("Robot").AddComponent<Robot> ();
		// The camera sits on its own root object; Show reads its background colour from the first
		// camera found.
		robot.maincamera = new GameObject ("Main Camera").AddComponent<Camera> ();
		robot.maincamera.backgroundColor = new Color (231f / 255f, 232f / 255f, 233f / 255f);
		// The canvas covers the whole screen, so its position is the screen centre, (540, 960).
		Transform canvas = Place (new GameObject ("Canvas"), null, 0, 0, 1, 1).transform;
		robot.bg1 = Art ("bg1");
		robot.bg2 = Art ("bg2");
		robot.bg3 = Art ("bg3");
		Picture (Place (new GameObject ("bg"), canvas, 0, 0, 1, 1), "bg1");
		Place (new GameObject ("platformsgroup"), canvas, 0, 0, 1, 1);
		Place (new GameObject ("motorsgroup"), canvas, 0, 0, 1, 1);

		// The prefab is taken out of the scene's object list, so frames do not run its scripts. It
		// is never placed, so it keeps position (0, 0) until it is copied.
		GameObject platform = Picture (Engine.Prefab ("platform"), "platform");
		platform.AddComponent<BoxCollider2D> ();
		platform.AddComponent<platform> ().speed = 15;
		robot.platform = platform;
		// Placed with no parent, so the template keeps the Untagged tag, and its anchors' centre
		// gives (0.5 × 1080, 0.5 × 1920) = (540, 960).
		GameObject diamond = Picture (Place (Engine.Prefab ("diamond"), null, 0.46f, 0.48f, 0.54f, 0.52f), "diamond");
		// The physics step pairs two colliders only if at least one has a Rigidbody2D. A gravity
		// scale of 0 keeps the step from pulling the diamond down.
		diamond.AddComponent<BoxCollider2D> ().isTrigger = true;
		diamond.AddComponent<Rigidbody2D> ().gravityScale = 0;
		diamond.AddComponent<diamond> ();
		robot.diamond = diamond;
		// bird.motor holds this template, not a scene object. It starts on the first puff sprite.
		GameObject motor = Picture (Engine.Prefab ("motor"), "puff1");
		motor.AddComponent<Motor> ().sprite = Arts ("puff");

		// The anchor centre (0.5, 0.8) gives (540, 1536); the Lose test expects the bird back
		// there after a run.
		robot.player = Picture (Place (new GameObject ("player"), canvas, 0.44f, 0.77f, 0.56f, 0.83f), "up1");
		// With zero gravity, the physics step moves the bird only by its velocity and by added
		// forces.
		robot.player.AddComponent<Rigidbody2D> ().gravityScale = 0;
		robot.player.AddComponent<CircleCollider2D> ();
		player bird = robot.player.AddComponent<player> ();
		bird.up = Arts ("up");
		bird.down = Arts ("down");
		bird.motor = motor;

		// The score label starts inactive, so GameObject.Find returns null for it until something
		// activates it.
		robot.scoretext = Label (Place (new GameObject ("score"), canvas, 0.4f, 0.86f, 0.6f, 0.94f), "0");
		robot.scoretext.SetActive (false);
		// This label is assigned to no field.
		Label (Place (new GameObject ("diamondcount"), canvas, 0.8f, 0.94f, 0.95f, 0.98f), "0");

		// The shop's objects are tagged, so that the back button fades them.
		GameObject shop = Picture (Place (new GameObject ("shop"), canvas, 0, 0, 1, 1), "shopbg");
		// The tag is set before any child is placed, because Place copies a parent's tag only at
		// placement. A child placed earlier would stay Untagged.
		shop.tag = "allshop";
		GameObject back = Picture (Place (new GameObject ("back"), shop.transform, 0.35f, 0.05f, 0.65f, 0.13f), "back");
		shopback backbutton = back.AddComponent<shopback> ();
		// It has the same anchors as its parent, so its world position matches the parent's, and
		// its local position is zero.
		backbutton.ontouch = Picture (Place (new GameObject ("ontouch"), back.transform, 0.35f, 0.05f, 0.65f, 0.13f), "highlight").GetComponent<Image> ();
		backbutton.shop = shop;
		// The array is indexed by character number: entry 0 is unused, and character 1 costs
		// nothing.
		int[] prices = { 0, 0, 20, 50, 100 };
		for (int number = 1; number <= 4; number++) {
			// Odd numbers go in the left column, even numbers in the right, and integer division
			// gives one row per pair. Number 3 gives x 0.275 and y 0.75 − 1 × 0.125 = 0.625, which
			// is (297, 1200) in pixels.
			float x = number % 2 == 1 ? 0.275f : 0.725f, y = 0.75f - (number - 1) / 2 * 0.125f;
			GameObject slot = Picture (Place (new GameObject ("Player" + number), shop.transform, x - 0.175f, y - 0.05f, x + 0.175f, y + 0.05f), "frame");
			shopitems item = slot.AddComponent<shopitems> ();
			item.number = number;
			item.price = prices [number];
			// These are the same Sprite objects the bird holds, not copies.
			item.up = bird.up [number];
			item.down = bird.down [number];
			item.getback = back;
			item.ontouch = Picture (Place (new GameObject ("ontouch"), slot.transform, x - 0.175f, y - 0.05f, x + 0.175f, y + 0.05f), "highlight").GetComponent<Image> ();
			item.selected = Picture (Place (new GameObject ("selected"), slot.transform, x - 0.175f, y - 0.05f, x + 0.175f, y + 0.05f), "selected").GetComponent<Image> ();
			// The small picture spans x − 0.1 to x, so its centre is 0.05 left of the slot's
			// centre.
			item.thesprite = Picture (Place (new GameObject ("bird"), slot.transform, x - 0.1f, y - 0.04f, x, y + 0.04f), "up" + number).GetComponent<Image> ();
			item.diamonpic = Picture (Place (new GameObject ("diamonpic"), slot.transform, x + 0.02f, y - 0.02f, x + 0.06f, y + 0.02f), "diamond");
			item.pricetext = Label (Place (new GameObject ("price"), slot.transform, x + 0.06f, y - 0.02f, x + 0.16f, y + 0.02f), "");
		}
		// The shop is deactivated only after its children are built. While it is inactive, they
		// are inactive in the hierarchy too, so no Start runs for them and Find does not see them.
		shop.SetActive (false);

		// The nine menu icons; the shop button is the only button above the bottom fifth.
		robot.icons = new GameObject[] {
			Picture (Place (new GameObject ("title"), canvas, 0.15f, 0.6f, 0.85f, 0.7f), "title"),
			Picture (Place (new GameObject ("tap"), canvas, 0.35f, 0.42f, 0.65f, 0.48f), "tap"),
			Button (Place (new GameObject ("sound.btn"), canvas, 0.1f, 0.05f, 0.3f, 0.15f), "soundon"),
			Button (Place (new GameObject ("star.btn"), canvas, 0.4f, 0.05f, 0.6f, 0.15f), "star"),
			Button (Place (new GameObject ("share.btn"), canvas, 0.7f, 0.05f, 0.9f, 0.15f), "share"),
			Label (Place (new GameObject ("bestscore"), canvas, 0.2f, 0.54f, 0.8f, 0.58f), ""),
			Label (Place (new GameObject ("lastscore"), canvas, 0.2f, 0.5f, 0.8f, 0.54f), ""),
			Picture (Place (new GameObject ("bar"), canvas, 0, 0, 1, 0.2f), "bar"),
			Button (Place (new GameObject ("shop.btn"), canvas, 0.35f, 0.22f, 0.65f, 0.3f), "shop")
		};
		// Index 2 is the sound button and index 8 is the shop button; reordering the array above
		// breaks these lines.
		OnTouch sound = robot.icons [2].GetComponent<OnTouch> ();
		// soundon is the sprite the button already shows, so switching back restores that same
		// object.
		sound.soundon = robot.icons [2].GetComponent<Image> ().sprite;
		sound.soundoff = Art ("soundoff");
		robot.icons [8].GetComponent<OnTouch> ().shop = shop;
		robot.icons [8].GetComponent<OnTouch> ().shopback = back;

		robot.videoad = Picture (Place (new GameObject ("videoad"), canvas, 0.7f, 0.32f, 0.9f, 0.4f), "watchvideo");
		earnbyvideo video = robot.videoad.AddComponent<earnbyvideo> ();
		// As with the sound button, the starting sprite is kept so it can be put back.
		video.watchvideo = robot.videoad.GetComponent<Image> ().sprite;
		video.plusten = Art ("plusten");

		// These are root objects. AudioSource.Play prints "play " and the name, and the tests
		// count those lines.
		foreach (string name in new[] { "button.au", "jump.au", "diamond.au", "notenoughmoney.au" })
			new GameObject (name).AddComponent<AudioSource> ();
	}

	// A child takes its parent's tag.
	static GameObject Place (GameObject o, Transform parent, float minx, float miny, float maxx, float maxy) {
		// Every GameObject gets a RectTransform as its first component when it is constructed, so
		// rect is never null here, even for a prefab.
		RectTransform rect = o.GetComponent<RectTransform> ();
		rect.SetParent (parent);
		// The tag is copied only now; a tag given to the parent later does not reach this child.
		if (parent != null)
			o.tag = parent.gameObject.tag;
		rect.anchorMin = new Vector2 (minx, miny);
		rect.anchorMax = new Vector2 (maxx, maxy);
		// Setting position goes through the parent, so the world position becomes the anchors'
		// centre. For example, the shop button (0.35–0.65, 0.22–0.3) gives (540, 499.2), which a
		// tap at (0.5, 0.26) hits.
		rect.position = new Vector3 ((minx + maxx) / 2 * Screen.width, (miny + maxy) / 2 * Screen.height);
		return o;
	}

	static GameObject Picture (GameObject o, string sprite) {
		o.AddComponent<Image> ().sprite = Art (sprite);
		return o;
	}

	static GameObject Label (GameObject o, string text) {
		o.AddComponent<Text> ().text = text;
		return o;
	}

	static GameObject Button (GameObject o, string sprite) {
		// OnTouch goes on before the Image, so the component order is RectTransform, OnTouch,
		// Image.
		o.AddComponent<OnTouch> ();
		return Picture (o, sprite);
	}

	static Sprite Art (string name) {
		// Each call makes a new object. Two sprites with the same name are distinct references, so
		// only their names can be compared.
		return new Sprite { name = name };
	}

	// Indexed by character number; 0 is unused.
	static Sprite[] Arts (string role) {
		// Five entries, so role[number] works for numbers 1 to 4.
		return new Sprite[] { null, Art (role + "1"), Art (role + "2"), Art (role + "3"), Art (role + "4") };
	}
}
