// The rules that play rests on, each on a path that GameTests does not take.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Play's cleared prefs, and Launch seeds Random with 1 unless given another
/// seed.
/// </summary>
public class RuleTests : Play {
	// The bottom fifth, the shop button (icons[8]) and the video button.
	[Theory]
	[InlineData (0.5f, 0.18f)]
	[InlineData (0.5f, 0.26f)]
	[InlineData (0.8f, 0.36f)]
	public void SomeTapsStartNoRun (float x, float y) {
		Launch ();
		Tap (x, y);
		// Phase 1 is read as a run in progress; the empty platform list and zero jump sounds check
		// the same thing from two other sides.
		Assert.NotEqual (1, robot.phase);
		Assert.Empty (Platforms ());
		Assert.Equal (0, Count ("play jump.au"));
	}

	[Fact]
	public void SecondLaunchKeepsTheSavedValues () {
		Saved (("bestscore", 7), ("diamond", 30), ("player", 3), ("player3", 1));
		Launch ();
		// The method group reads each key in turn, so the expected values must be listed in the
		// same order as the keys.
		Assert.Equal (new[] { 7, 30, 3, 1 }, new[] { "bestscore", "diamond", "player", "player3" }.Select (PlayerPrefs.GetInt));
		Assert.Equal ("Best Score: 7", Label ("bestscore"));
		Assert.Equal ("30", Label ("diamondcount"));
		Wait (0.6f);
		Assert.Equal ("down3", Sprite ("player"));
	}

	[Fact]
	public void NotEnoughDiamondsBuysNothing () {
		Saved (("diamond", 30));
		Launch ();
		Tap (0.5f, 0.26f);
		Wait (0.6f);
		// Item 3 costs more than the 30 saved diamonds, so this tap plays the refusal sound and
		// changes no pref.
		Tap (0.275f, 0.625f);
		Assert.Equal (1, Count ("play notenoughmoney.au"));
		Assert.Equal (30, PlayerPrefs.GetInt ("diamond"));
		Assert.Equal (0, PlayerPrefs.GetInt ("player3"));
		Assert.True (Item (3).pricetext.activeSelf);
	}

	[Fact]
	public void NoBuyOnTheTapThatOpenedOrScrolledTheShop () {
		Saved (("diamond", 30));
		Launch ();
		Tap (0.5f, 0.26f);
		// This item tap comes before the 0.6 s wait that lets the shop finish opening.
		Tap (0.725f, 0.75f);
		Wait (0.6f);
		// The drag moves only 0.001 of the screen height, yet it still counts as a scroll; item 2
		// is affordable with 30 diamonds, as the sound test shows, so an unchanged balance means
		// neither tap bought it.
		Drag (0.725f, 0.75f, 0.001f);
		Assert.Equal (30, PlayerPrefs.GetInt ("diamond"));
		Assert.Equal (0, PlayerPrefs.GetInt ("player2"));
	}

	// Losses at the given score until the ad: 4 above 15, 1 at 30 or more.
	[Theory]
	[InlineData (16, 4)]
	[InlineData (30, 1)]
	public void AdThresholds (int score, int losses) {
		Launch ();
		for (int run = 1; run <= losses; run++) {
			Assert.Equal (0, Count ("ad rewarded video shown"));
			Tap (0.5f, 0.6f);
			// The score is set directly during the run, so the loss that follows counts at that
			// score.
			robot.score = score;
			WaitFor (() => robot.phase == 0);
		}
		Assert.Equal (1, Count ("ad rewarded video shown"));
		Assert.Equal (0, PlayerPrefs.GetInt ("diamond"));
	}

	[Fact]
	public void VideoButtonHiddenBeforeARunHasEnded () {
		Launch ();
		Wait (1);
		// A zero x scale is how the button stays hidden.
		Assert.Equal (0, Find ("videoad").transform.localScale.x);
		Tap (0.8f, 0.36f);
		Assert.Equal (0, Count ("ad rewarded video shown"));
		Assert.Equal (0, PlayerPrefs.GetInt ("diamond"));
	}

	[Fact]
	public void LowerScoreLeavesTheBestScore () {
		Saved (("bestscore", 5));
		Launch ();
		Tap (0.5f, 0.6f);
		WaitFor (() => robot.phase == 0);
		Wait (0.02f);
		Assert.Equal (5, PlayerPrefs.GetInt ("bestscore"));
		Assert.Equal ("Best Score: 5", Label ("bestscore"));
		Assert.Equal ("Last Score: 0", Label ("lastscore"));
	}

	[Fact]
	public void NoSoundWhileItIsOff () {
		// A sound value of -1 turns sound off; the 30 diamonds let the item 2 buy succeed, so its
		// sound would print if sound were on.
		Saved (("sound", -1), ("diamond", 30));
		Launch ();
		Tap (0.5f, 0.6f);
		WaitFor (() => robot.phase == 0);
		Tap (0.5f, 0.1f);
		Tap (0.5f, 0.26f);
		Wait (0.6f);
		Tap (0.275f, 0.625f);
		Tap (0.725f, 0.75f);
		Tap (0.5f, 0.09f);
		Assert.Equal (1, PlayerPrefs.GetInt ("player2"));
		Assert.DoesNotContain (Printed.Split ('\n'), l => l.StartsWith ("play "));
	}
}
