/*
 * Tests of the game's rules at their edges. They cover each level's time limit, a time-up and a
 * completion in the same frame, crashes, earning bands and unlock limits. They also cover level
 * ten's missing next level, paid players skipping ads, failed ads, the single AdmobVGScript,
 * escape handling and where disabled pulses rest. Long single frames from Host.Frame put the
 * played time exactly on a band edge.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules : World
{
	[Theory]
	[InlineData (1, " 8:19")]
	[InlineData (2, " 1:59")]
	[InlineData (3, " 2:29")]
	[InlineData (4, " 2:49")]
	[InlineData (5, " 3:19")]
	[InlineData (6, " 3:39")]
	[InlineData (7, " 4:09")]
	[InlineData (8, " 4:29")]
	[InlineData (9, " 4:59")]
	[InlineData (10, " 5:49")]
	public void EachLevelHasItsTimeLimit (int level, string shown)
	{
		// Each limit is shown as minutes and seconds one second short of the whole, for example
		// level 2's 2:00 as 1:59.
		Assert.Equal (shown, Level (level).timeText.text);
	}

	[Fact]
	public void LevelWithNoTimeLimitEndsAtOnceAsTimeUp ()
	{
		// Level 1 loads here without the Level pref being set, while EarningBands sets it before
		// Load. The test expects the level to end as a time-up within two frames.
		Load ("Level 1");
		Run (0.04f);
		Assert.Equal ("TimeUp", PlayerPrefs.GetString ("GameOver"));
		Assert.True (GameObject.Find ("Time Up"));
		Assert.True (Get<BubbleFast> ("Restart").enabled);
	}

	[Fact]
	public void TimeUpWinsOverACompletionInTheSameFrame ()
	{
		Level (2).isGameCompleted = true;
		// A single 120 s frame covers level 2's whole limit, so the time-up and the preset
		// completion fall in the same Update. Time-up wins, with 0 s left.
		Host.Frame (120);
		Assert.Equal ("TimeUp", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Time"));
	}

	[Fact]
	public void CrashShowsTheCrashPanelWithRestartPulsing ()
	{
		Level (3).gameOver = true;
		Run (0.04f);
		Assert.Equal ("Crash", PlayerPrefs.GetString ("GameOver"));
		// 149 s is level 3's full 2:29, since the crash ends the level within two frames.
		Assert.Equal (149, PlayerPrefs.GetInt ("Time"));
		Assert.True (GameObject.Find ("Crash"));
		Assert.True (Get<BubbleFast> ("Restart").enabled);
	}

	[Theory]
	[InlineData (1, 150, 450)]
	[InlineData (1, 150.5f, 440)]
	[InlineData (10, 199, 440)]
	[InlineData (10, 199.5f, 420)]
	[InlineData (10, 250, 420)]
	[InlineData (10, 250.5f, 150)]
	[InlineData (10, 340, 150)]
	[InlineData (10, 340.5f, 0)]
	public void EarningBandsMeetAtTheirEdges (int level, float played, int earning)
	{
		PlayerPrefs.SetInt ("Level", level);
		Load ("Level " + level);
		Get<UIManager> ("UIManager").isGameCompleted = true;
		Host.Frame (played);
		Assert.Equal (earning, PlayerPrefs.GetInt ("Earning"));
	}

	[Fact]
	public void CompletionUnlocksOnlyFromTheHighestUnlockedLevel ()
	{
		PlayerPrefs.SetInt ("UnlockedLevel", 5);
		Finish (3);
		// Finishing level 3 while 5 is unlocked leaves 5: only finishing the highest unlocked
		// level raises the unlock.
		Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void LevelTenDisablesNextAndItsSkipUnlocksNothing ()
	{
		Finish (10);
		Assert.False (Get<Button> ("Next").interactable);
		Assert.False (Get<BubbleFast> ("Next").enabled);
		PlayerPrefs.SetInt ("UnlockedLevel", 10);
		Level (10).SkipLevel ();
		// 2.1 s passes the two-second delay, so Game Over is loaded before the asserts.
		Run (2.1f);
		Assert.Equal (10, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.False (Get<Button> ("Next").interactable);
	}

	[Fact]
	public void PaidPlayerLoadsAtOnceWithoutAds ()
	{
		// With Purchasing at 1, skip and Next load within a frame or two, with no rewarded video
		// or interstitial logged.
		PlayerPrefs.SetInt ("Purchasing", 1);
		Level (4).SkipLevel ();
		Run (0.04f);
		Assert.Equal ("Game Over", Scene);
		Get<GameOver> ("GameOver").NextBtnFun ();
		Run (0.02f);
		Assert.Equal ("Level 5", Scene);
		Assert.DoesNotContain ("rewardedVideo", log.ToString ());
		Assert.DoesNotContain ("OnAdOpening", log.ToString ());
	}

	[Fact]
	public void FailedAdClearsThePreloadFlagAndTheGameGoesOn ()
	{
		var id = _VGAdsIdScript._AdmobAndroidIntersetialID;
		Run (0.04f);
		Assert.True (AdsHandler.Instance.admobadspreloaded);
		try {
			// With an empty id, the stub's next load fails and fires OnAdFailedToLoad. The finally
			// block restores the static id, so code run later in the same process sees it again.
			_VGAdsIdScript._AdmobAndroidIntersetialID = "";
			AdmobVGScript.Instance.InitIntersetialAd ();
			Run (0.02f);
		} finally {
			_VGAdsIdScript._AdmobAndroidIntersetialID = id;
		}
		Assert.False (AdsHandler.Instance.admobadspreloaded);
		// After the failed ad, a level still loads and shows its timer.
		Assert.Equal (" 2:49", Level (4).timeText.text);
	}

	[Fact]
	public void SecondAdmobVGScriptDestroysItself ()
	{
		Run (0.02f);
		var first = AdmobVGScript.Instance;
		var copy = new GameObject ("Copy").AddComponent<AdmobVGScript> ();
		Run (0.02f);
		// Assert.False on a component uses the stub's implicit bool, which is false once its
		// object is destroyed.
		Assert.False (copy);
		Load ("Main Menu");
		Assert.True (first);
		Assert.Same (first, AdmobVGScript.Instance);
	}

	[Fact]
	public void EscapeOrNoClosesTheExitPanelAndEscapeResumesFromPause ()
	{
		var ui = Level (2);
		Host.Press (KeyCode.Escape);
		Run (0.02f);
		Host.Press (KeyCode.Escape);
		// The first Escape opens the exit panel and slows time; the second closes it and restores
		// timeScale 1.
		Run (0.02f);
		Assert.False (ui.exitpanel.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Host.Press (KeyCode.Escape);
		Run (0.02f);
		ui.No ();
		Assert.False (ui.exitpanel.activeSelf);
		ui.PauseBtnFun ();
		Host.Press (KeyCode.Escape);
		// Escape while paused resumes, clearing isPause and the pause menu.
		Run (0.02f);
		Assert.False (ui.isPause || ui.pauseMenu.activeSelf);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void DisabledPulsesRestAtTheirScaleAndPulseFromItAgain ()
	{
		var pulses = new Behaviour[] { new GameObject ("Pulse").AddComponent<bubbleEffect> (), new GameObject ("Big").AddComponent<bubbleEffectBig> (), new GameObject ("Fast").AddComponent<BubbleFast> () };
		// After 0.3 s every pulse is away from its rest scale, so disabling it must put the scale
		// back to 1.
		Run (0.3f);
		foreach (var p in pulses)
			p.enabled = false;
		Run (1);
		foreach (var p in pulses) {
			Assert.Equal (1, p.transform.localScale.x, 3);
			p.enabled = true;
		}
		// At 1.24 s BubbleFast has done two full 0.6 s cycles plus one frame, so its scale is
		// within 0.01 of rest.
		Run (1.24f);
		foreach (var p in pulses)
			Assert.Equal (1, p.transform.localScale.x, 2);
	}
}
