// One test for each thing the game does, played through the example's scene as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	[Fact]
	public void MenuOnLaunch () {
		Launch ();
		// These are the values a first launch writes to PlayerPrefs.
		Assert.Equal (new[] { 100, 0, 1, 0, 1, 1 }, new[] { "firstplay", "bestscore", "player", "diamond", "sound", "player1" }.Select (PlayerPrefs.GetInt));
		Assert.Equal ("Best Score: 0", Label ("bestscore"));
		Assert.Equal ("0", Label ("diamondcount"));
		Assert.Equal ("soundon", Sprite ("sound.btn"));
		float start = Y (Bird);
		Wait (0.5f);
		// Half a second in, the bird has dropped more than 0.05 of the screen height; after a full
		// second it is back at exactly its starting height.
		Assert.True (Y (Bird) < start - 0.05f);
		Wait (0.5f);
		Assert.Equal (start, Y (Bird));
	}

	[Fact]
	public void StartARun () {
		Launch ();
		// (0.5, 0.6) lies above the button row and the shop button (0.22–0.3), so the tap starts a
		// run.
		Tap (0.5f, 0.6f);
		Assert.Equal (1, robot.phase);
		Assert.All (robot.icons, icon => Assert.False (icon.activeSelf));
		Assert.Equal ("0", Label ("score"));
		// This is three rows of two platforms each, 0.4 of the screen height apart.
		Assert.Equal (new[] { -0.1f, -0.1f, 0.3f, 0.3f, 0.7f, 0.7f }, Platforms ().Select (Y).OrderBy (y => y));
		Assert.Equal (1, Count ("play jump.au"));
	}

	[Fact]
	public void Fly () {
		Launch ();
		Tap (0.5f, 0.6f);
		Wait (0.02f);
		Rigidbody2D body = Bird.GetComponent<Rigidbody2D> ();
		// Screen.width / 2.5 = 1080 / 2.5 = 432 pixels a second, compared to one decimal place.
		Assert.Equal (Screen.width / 2.5f, body.velocity.x, 1);
		Assert.True (body.velocity.y > 0);
		Assert.Equal (25, Bird.transform.eulerAngles.z, 1);
		Assert.Equal ("up1", Sprite ("player"));
		Tap (0.5f, 0.6f);
		// The second tap adds no jump sound.
		Assert.Equal (1, Count ("play jump.au"));
		Wait (0.3f);
		Assert.Equal ("down1", Sprite ("player"));
		Assert.NotEmpty (UnityEngine.Object.FindObjectsOfType (typeof (Motor)));
		Assert.All (UnityEngine.Object.FindObjectsOfType (typeof (Motor)), puff => Assert.Equal ("puff1", ((Motor)puff).GetComponent<Image> ().sprite.name));
		Assert.Equal (25, Bird.transform.eulerAngles.z, 1);
		Wait (0.2f);
		Assert.True (Bird.transform.eulerAngles.z < 25);
		Hover (1.2f);
		Assert.True (body.velocity.x < 0);
		// After hovering, the bird has turned: its x velocity is negative and its x scale is
		// mirrored to −1.
		Assert.Equal (-1, Bird.transform.localScale.x);
	}

	[Fact]
	public void PassRowsAndScore () {
		Launch (0);
		Tap (0.5f, 0.6f);
		Wait (0.5f);
		// The score is set one short of 20, so the next row passed gives 20, where the background
		// and camera colour change.
		robot.score = 19;
		WaitFor (() => robot.score == 20);
		Assert.Equal ("20", Label ("score"));
		Assert.Equal ("bg3", Sprite ("bg"));
		Assert.Equal (new Color (107f / 255f, 245f / 255f, 251f / 255f), robot.maincamera.backgroundColor);
		Assert.Equal (new[] { -0.1f, -0.1f, -0.1f, -0.1f, 0.3f, 0.3f, 0.7f, 0.7f }, Platforms ().Select (Y).OrderBy (y => y));
		Tap (0.5f, 0.6f);
		// 0.46 s reaches the one frame in which a fourth row shows at 1.1; by the next frame there
		// are three rows again.
		Wait (0.46f);
		Assert.Equal (new[] { -0.1f, -0.1f, 0.3f, 0.3f, 0.7f, 0.7f, 1.1f, 1.1f }, Platforms ().Select (Y).OrderBy (y => y));
		Wait (0.02f);
		Assert.Equal (new[] { -0.1f, -0.1f, 0.3f, 0.3f, 0.7f, 0.7f }, Platforms ().Select (Y).OrderBy (y => y));
	}

	[Fact]
	public void SlidingPlatforms () {
		Launch (0);
		Tap (0.5f, 0.6f);
		Wait (0.04f);
		// The middle row at 0.3 slides, because one of its pair rolled a chance of 90 or more. The
		// top row did not, so it stays still.
		platform[] sliding = Platforms ().Where (p => Y (p) == 0.3f).OrderBy (X).ToArray ();
		platform[] still = Platforms ().Where (p => Y (p) == 0.7f).OrderBy (X).ToArray ();
		Assert.True (Math.Max (sliding [0].chance, sliding [1].chance) >= 90);
		Assert.True (Math.Max (still [0].chance, still [1].chance) < 90);
		float[] start = still.Select (X).ToArray ();
		float turn = 0;
		float gap = sliding [1].transform.position.x - sliding [0].transform.position.x;
		for (int cycle = 0; cycle < 5; cycle++) {
			Tap (0.5f, 0.6f);
			// Each cycle is 28 frames of 0.02 s, 0.56 s in all, for five cycles.
			for (int frame = 0; frame < 28; frame++) {
				Wait (0.02f);
				// The sliding pair stays at least 1.4 screen widths, 1512 pixels, apart.
				Assert.True (sliding [1].transform.position.x - sliding [0].transform.position.x >= 1.4f * Screen.width);
				turn = Math.Max (turn, X (sliding [1]));
			}
		}
		// The right platform turns back at 1.5 screen widths and is below 1.4 at the end.
		Assert.Equal (1.5f, turn);
		Assert.True (X (sliding [1]) < 1.4f);
		Assert.True (sliding [1].transform.position.x - sliding [0].transform.position.x >= gap);
		Assert.Equal (start, still.Select (X));
	}

	[Fact]
	public void CollectADiamond () {
		Launch (0);
		Tap (0.5f, 0.6f);
		WaitFor (() => robot.score == 1);
		Tap (0.5f, 0.6f);
		diamond gem = (diamond)UnityEngine.Object.FindObjectsOfType (typeof (diamond)).Single ();
		// Putting the gem on the bird makes them overlap in the next physics step, which sends
		// OnTriggerEnter2D.
		gem.transform.position = Bird.transform.position;
		Wait (0.02f);
		Assert.Equal (1, PlayerPrefs.GetInt ("diamond"));
		Assert.Equal ("1", Label ("diamondcount"));
		Assert.Equal (1, Count ("play diamond.au"));
		Wait (0.3f);
		Assert.True (gem.transform.localScale.x > 1.5f && gem.GetComponent<Image> ().color.a < 0.7f);
		// A second overlap while the gem is fading adds no diamond.
		gem.transform.position = Bird.transform.position;
		Wait (0.22f);
		Assert.Equal (1, PlayerPrefs.GetInt ("diamond"));
		Assert.Empty (UnityEngine.Object.FindObjectsOfType (typeof (diamond)));
		Assert.Equal (1, robot.phase);
	}

	[Fact]
	public void Lose () {
		Launch (0);
		Tap (0.5f, 0.6f);
		Wait (0.5f);
		robot.score = 20;
		WaitFor (() => robot.phase == 100);
		Assert.Equal (1, Count ("play notenoughmoney.au"));
		Assert.Equal ("bg3", Sprite ("bg"));
		Assert.NotEmpty (Platforms ());
		WaitFor (() => robot.phase == 0);
		Wait (0.02f);
		Assert.Empty (Platforms ());
		Assert.Equal ((0.5f, 0.8f), (X (Bird), Y (Bird)));
		Assert.All (robot.icons, icon => Assert.True (icon.activeSelf));
		// The score was set to 20, so a best score of 21 means one more row was passed before the
		// loss.
		Assert.Equal (21, PlayerPrefs.GetInt ("bestscore"));
		Assert.Equal ("Best Score: 21", Label ("bestscore"));
		Assert.Equal ("Last Score: 21", Label ("lastscore"));
		Assert.Null (Find ("score"));
		Assert.Equal ("bg1", Sprite ("bg"));
		Assert.Equal (1, Find ("bg").GetComponent<Image> ().color.a);
		Assert.Equal (new Color (231f / 255f, 232f / 255f, 233f / 255f), robot.maincamera.backgroundColor);
	}

	[Fact]
	public void AutomaticAd () {
		Launch ();
		// The ad shows only at the end of the sixth run, and it pays no diamonds.
		for (int run = 1; run <= 6; run++) {
			Assert.Equal (0, Count ("ad rewarded video shown"));
			Tap (0.5f, 0.6f);
			WaitFor (() => robot.phase == 0);
		}
		Assert.Equal (1, Count ("ad rewarded video shown"));
		Assert.Equal (0, robot.ads);
		Assert.Equal (0, PlayerPrefs.GetInt ("diamond"));
		Assert.Equal ("watchvideo", Sprite ("videoad"));
	}

	[Fact]
	public void WatchAVideoForDiamonds () {
		Launch ();
		Tap (0.5f, 0.6f);
		WaitFor (() => robot.phase == 0);
		Wait (0.3f);
		// The video button grows in, partway at 0.3 s and fully by 0.9 s.
		Assert.InRange (Find ("videoad").transform.localScale.x, 0.1f, 0.9f);
		Wait (0.6f);
		Assert.Equal (1, Find ("videoad").transform.localScale.x);
		// (0.8, 0.36) is the centre of the videoad anchors (0.7–0.9, 0.32–0.4).
		Tap (0.8f, 0.36f);
		Assert.Equal (1, Count ("ad rewarded video shown"));
		Assert.Equal (10, PlayerPrefs.GetInt ("diamond"));
		Assert.Equal ("10", Label ("diamondcount"));
		Assert.Equal ("plusten", Sprite ("videoad"));
		Assert.Equal (0, robot.ads);
		Assert.Equal (0, robot.phase);
	}

	[Fact]
	public void SoundOnAndOff () {
		// A saved sound of −1 means sound is off.
		Saved (("sound", -1));
		Launch ();
		Assert.Equal ("soundoff", Sprite ("sound.btn"));
		// (0.2, 0.1) is the centre of sound.btn. Only the tap that turns sound on plays a click.
		Tap (0.2f, 0.1f);
		Assert.Equal ("soundon", Sprite ("sound.btn"));
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (1, Count ("play button.au"));
		Tap (0.2f, 0.1f);
		Assert.Equal ("soundoff", Sprite ("sound.btn"));
		Assert.Equal (-1, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (1, Count ("play button.au"));
	}

	[Fact]
	public void RateTheGame () {
		Launch ();
		// (0.5, 0.1) is the centre of star.btn.
		Tap (0.5f, 0.1f);
		Assert.Equal (1, Count ("open market://details?id=" + Application.identifier));
		Assert.Equal (0, robot.phase);
	}

	[Fact]
	public void ShareTheBestScore () {
		Saved (("bestscore", 7));
		Launch ();
		// (0.8, 0.1) is share.btn. The Intent object prints the calls made on it as part of the
		// startActivity line.
		Tap (0.8f, 0.1f);
		Assert.Contains (Printed.Split ('\n'), l => l.Contains ("startActivity(android.content.Intent {setAction(ACTION_SEND)") && l.Contains ("EXTRA_TEXT, Beat my high score of 7 "));
	}

	[Fact]
	public void Shop () {
		Launch ();
		// (0.5, 0.26) hits shop.btn.
		Tap (0.5f, 0.26f);
		Assert.Equal (2, robot.phase);
		Wait (0.02f);
		// These follow Scene's slot formula: 0.275 × 1080 = 297, 0.725 × 1080 = 783, 0.75 × 1920 =
		// 1440 and 0.625 × 1920 = 1200.
		Assert.Equal (new[] { (297f, 1440f), (783f, 1440f), (297f, 1200f), (783f, 1200f) }, new[] { 1, 2, 3, 4 }.Select (n => (Item (n).transform.position.x, Item (n).transform.position.y)));
		// A tap inside the shop starts no run and places no platforms.
		Tap (0.5f, 0.6f);
		Assert.Equal (2, robot.phase);
		Assert.Empty (Platforms ());
		Drag (0.5f, 0.5f, 0.01f);
		Assert.Equal (0.85f, Y (Item (1)));
		Drag (0.5f, 0.5f, 0.05f);
		float top = Y (Item (1));
		// Dragging further up and then further down leaves the list where it was, so its scroll
		// has a top and a bottom limit.
		Drag (0.5f, 0.5f, 0.05f);
		Assert.Equal (top, Y (Item (1)));
		Drag (0.5f, 0.5f, -0.1f);
		float bottom = Y (Item (1));
		Drag (0.5f, 0.5f, -0.1f);
		Assert.Equal (bottom, Y (Item (1)));
		Assert.True (bottom < 0.75f && top > 1.2f);
		// (0.5, 0.09) is inside the back button (0.35–0.65, 0.05–0.13). The tagged shop objects
		// are half faded at 0.26 s.
		Tap (0.5f, 0.09f);
		Wait (0.26f);
		Assert.InRange (Item (1).GetComponent<Image> ().color.a, 0.3f, 0.7f);
		WaitFor (() => robot.phase == 0);
		Assert.Null (Find ("shop"));
		Tap (0.5f, 0.26f);
		Wait (0.02f);
		// Reopening the shop puts the list back at 0.75 and at full opacity.
		Assert.Equal (0.75f, Y (Item (1)));
		Assert.Equal (1, Item (1).GetComponent<Image> ().color.a);
	}

	[Fact]
	public void BuyACharacter () {
		Saved (("diamond", 30));
		Launch ();
		Tap (0.5f, 0.26f);
		Wait (0.6f);
		// (0.725, 0.75) is slot 2's centre. Its price of 20 leaves 30 − 20 = 10 diamonds, and
		// buying does not select the character.
		Tap (0.725f, 0.75f);
		Assert.Equal (10, PlayerPrefs.GetInt ("diamond"));
		Assert.Equal (1, PlayerPrefs.GetInt ("player2"));
		Assert.Equal ("10", Label ("diamondcount"));
		Assert.False (Item (2).pricetext.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("player"));
	}

	[Fact]
	public void ChooseACharacter () {
		Saved (("player2", 1));
		Launch ();
		Tap (0.5f, 0.26f);
		Wait (0.6f);
		Tap (0.725f, 0.75f);
		Assert.Equal (2, PlayerPrefs.GetInt ("player"));
		Assert.Equal ((0f, 1f), (Item (1).selected.color.a, Item (2).selected.color.a));
		// There are two button sounds by now, one for each of the two taps.
		Assert.Equal (2, Count ("play button.au"));
		WaitFor (() => robot.phase == 0);
		Assert.Null (Find ("shop"));
		Tap (0.5f, 0.6f);
		Wait (0.2f);
		// The new character's up sprite and its puffs are used from the start of the next run.
		Assert.Equal ("up2", Sprite ("player"));
		Assert.All (UnityEngine.Object.FindObjectsOfType (typeof (Motor)), puff => Assert.Equal ("puff2", ((Motor)puff).GetComponent<Image> ().sprite.name));
	}
}
