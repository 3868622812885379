/*
 * Tests of single game flows: the level timer, completion, graphics settings, the tutorial, pause,
 * escape, navigation between scenes, ads, pulses and spin. Each test advances the stub's frame
 * loop with Run and then asserts on component fields, PlayerPrefs, the active scene name and the
 * captured log. Pairs of runs such as 1.9 s then 0.2 s bracket a two-second delay, showing nothing
 * happens before it and something happens after.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class Jobs : World
{
	[Fact]
	public void LevelTimerTurnsRedAndWarnsAtElevenSeconds ()
	{
		var ui = Level (2);
		// Level 2's limit shows as 1:59. After 108 s the text reads 11 Sec (119 − 108), and the
		// next second crosses to 10, where the red colour, the pulse and the warning sound all
		// switch on.
		Assert.Equal (" 1:59", ui.timeText.text);
		Run (108);
		Assert.Equal (" 11 Sec", ui.timeText.text);
		Assert.False (ui.timewarning.gameObject.activeSelf);
		Run (1);
		Assert.Equal (" 10 Sec", ui.timeText.text);
		Assert.Equal (Color.red, ui.timeText.color);
		Assert.True (ui.timeText.GetComponent<bubbleEffect> ().enabled);
		Assert.True (ui.timewarning.gameObject.activeSelf);
	}

	[Fact]
	public void CompletedLevelReportsEarningAndTimeLeft ()
	{
		Finish (10);
		Assert.Equal ("LevelCompleted", PlayerPrefs.GetString ("GameOver"));
		// Finishing at once leaves level 10's whole limit, 5:49 = 349 s, as Time. It earns 440,
		// which matches the band Rules checks up to 199 s on level 10.
		Assert.Equal (440, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal (349, PlayerPrefs.GetInt ("Time"));
		Assert.Equal ("Game Over", Scene);
	}

	[Theory]
	[InlineData (1, LightShadows.None, false)]
	[InlineData (2, LightShadows.Hard, true)]
	public void SettingsPickShadowsAndBloom (int settings, LightShadows shadows, bool bloom)
	{
		// Settings is set before the level loads, since the level reads it when it starts: 1 means
		// no shadows and no bloom, 2 means hard shadows and bloom.
		PlayerPrefs.SetInt ("Settings", settings);
		Assert.Equal (shadows, Level (3).directionLight.shadows);
		Assert.Equal (bloom, Camera.main.GetComponent<BloomOptimized> ().enabled);
	}

	[Fact]
	public void TutorialTypesTheMessageOnLevelOne ()
	{
		var ui = Level (1);
		// After 0.5 s the text is partway typed, and 0.52 s more completes it, so level 1's typing
		// time lies between 0.5 and 1.02 s.
		Run (0.5f);
		Assert.InRange (ui.tutorial.text.Length, 1, ui.message.Length - 1);
		Assert.StartsWith (ui.tutorial.text, ui.message);
		Run (0.52f);
		Assert.Equal (ui.message, ui.tutorial.text);
	}

	[Fact]
	public void PauseStopsTheClockAndResumeUndoesIt ()
	{
		var ui = Level (2);
		var music = Camera.main.GetComponent<AudioSource> ();
		ui.PauseBtnFun ();
		// Pause sets timeScale to 0.001, not 0, so 2 s of frames add only 0.002 s of scaled time
		// and the clock stays at 1:59.
		Run (2);
		Assert.True (ui.pauseMenu.activeSelf && music.mute);
		Assert.Equal (0.001f, Time.timeScale);
		Assert.Equal (" 1:59", ui.timeText.text);
		ui.Resume ();
		Run (2);
		Assert.False (ui.pauseMenu.activeSelf || music.mute);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (" 1:57", ui.timeText.text);
	}

	[Fact]
	public void EscapeAsksToExitAndYesGoesToLevelSelection ()
	{
		var ui = Level (2);
		// Press takes effect on the next Frame, so one 0.02 s frame is enough for an Update to see
		// Escape.
		Host.Press (KeyCode.Escape);
		Run (0.02f);
		Assert.True (ui.exitpanel.activeSelf);
		Assert.Equal (0.001f, Time.timeScale);
		ui.Yes ();
		Run (0.02f);
		Assert.Equal ("Level Selection", Scene);
	}

	[Fact]
	public void HomeLoadsTheMainMenu ()
	{
		Level (2).Home ();
		Run (0.02f);
		Assert.Equal ("Main Menu", Scene);
	}

	[Fact]
	public void RestartReloadsTheLevelAfterTwoSecondsWithAnInterstitial ()
	{
		var ui = Level (4);
		ui.Restart ();
		Run (1.9f);
		// Assert on ui uses the stub's implicit bool, which turns false once the reload destroys
		// the UIManager.
		Assert.True (ui);
		Run (0.2f);
		Assert.False (ui);
		Assert.Equal ("Level 4", Scene);
		// The stub interstitial opens and closes inside Show, so OnAdOpening is already logged.
		Assert.Contains ("OnAdOpening", log.ToString ());
	}

	[Fact]
	public void SkipUnlocksTheNextLevelAfterARewardedVideo ()
	{
		PlayerPrefs.SetInt ("UnlockedLevel", 5);
		Level (5).SkipLevel ();
		Assert.Equal ("LevelSkiped", PlayerPrefs.GetString ("GameOver"));
		// At 1.9 s Level 5 is still loaded; by 2.1 s Game Over is built with the skipped panel,
		// and the unlock has risen from 5 to 6.
		Run (1.9f);
		Assert.Equal ("Level 5", Scene);
		Run (0.2f);
		Assert.Contains ("rewardedVideo", log.ToString ());
		Assert.True (GameObject.Find ("Level Skipped"));
		Assert.Equal (6, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.True (Get<Button> ("Next").interactable);
	}

	[Fact]
	public void CompletedLevelUnlocksTheNextAndAddsItsEarning ()
	{
		PlayerPrefs.SetInt ("UnlockedLevel", 3);
		PlayerPrefs.SetInt ("TotalEarning", 100);
		Finish (3);
		Run (0.02f);
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		// 520 is the 100 set here plus 420 earned by this completion.
		Assert.Equal (520, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.True (GameObject.Find ("Level Complete"));
		Assert.True (Get<Button> ("Next").interactable);
		Assert.True (Get<BubbleFast> ("Next").enabled);
	}

	[Fact]
	public void NextLoadsTheFollowingLevelAfterTwoSecondsWithAnInterstitial ()
	{
		Finish (6).NextBtnFun ();
		Assert.Equal (1, PlayerPrefs.GetInt ("ShowRateUsPanel"));
		Run (1.9f);
		// The Level pref stays 6 through the delay and becomes 7 only with the load.
		Assert.Equal (6, PlayerPrefs.GetInt ("Level"));
		Run (0.2f);
		Assert.Equal ("Level 7", Scene);
		Assert.Equal (7, PlayerPrefs.GetInt ("Level"));
		Assert.Contains ("OnAdOpening", log.ToString ());
	}

	[Fact]
	public void GameOverReplaysTheLevelPlayedOrGoesHome ()
	{
		Finish (7).RestartBtnFun ();
		Run (2.1f);
		Assert.Equal ("Level 7", Scene);
		// Load gives no frame by itself; the 0.02 s run carries out the pending load before
		// HomeBtnFun is clicked.
		Load ("Game Over");
		Run (0.02f);
		Get<GameOver> ("GameOver").HomeBtnFun ();
		Run (0.02f);
		Assert.Equal ("Main Menu", Scene);
		Load ("Game Over");
		Host.Press (KeyCode.Escape);
		Run (0.02f);
		Assert.Equal ("Main Menu", Scene);
	}

	[Fact]
	public void AdsHandlerShowsThePreloadedInterstitialAndAsksForTheNext ()
	{
		// Runs two frames: the first starts the ad objects, and the stub answers an ad load only
		// on the frame after it is asked for.
		Run (0.04f);
		var ads = AdsHandler.Instance;
		Assert.True (ads.admobadspreloaded);
		// A live object named Loading, which the test expects to be hidden once the ad has shown.
		var loading = new GameObject ("Loading");
		ads.LoadAd ();
		Assert.Contains ("OnAdOpening", log.ToString ());
		Assert.False (loading.activeSelf || ads.admobadspreloaded);
		Run (0.02f);
		Assert.True (ads.admobadspreloaded);
		// A second show after the next preload must not log a NullReferenceException.
		ads.LoadAd ();
		Assert.DoesNotContain ("NullReferenceException", log.ToString ());
	}

	[Fact]
	public void AdMobEventHandlerShowsItsInterstitialAndHidesLoadingInALaterScene ()
	{
		var loading = Level (8).loading;
		Get<AdMobEventHandler> ("Ads").ShowAdmob ();
		Assert.Contains ("Admob Closed", log.ToString ());
		Assert.DoesNotContain ("NullReferenceException", log.ToString ());
		loading.SetActive (true);
		// A second handler created after the first scene's ads; it wakes on the next frame like
		// any new component.
		var second = new GameObject ("Ads 2").AddComponent<AdMobEventHandler> ();
		Run (0.04f);
		second.ShowAdmob ();
		Assert.False (loading.activeSelf);
		Assert.DoesNotContain ("AdMobEventHandler-", log.ToString ());
	}

	[Fact]
	public void GamePlayManagerListsTheFruitsInOrder ()
	{
		Level (9);
		var manager = Get<GamePlayManager> ("GamePlayManager");
		Assert.Same (manager, GamePlayManager.instance);
		Assert.Equal (new[] { "Apple", "Banana", "Cherry" }, manager.fruitsList.Select (f => f.name));
	}

	[Fact]
	public void PulsesScaleDownAndBackIgnoringTheTimeScale ()
	{
		Time.timeScale = 0.001f;
		// timeScale 0.001 all but stops scaled time, so any scale that moves proves its pulse runs
		// on unscaled time.
		var slow = new GameObject ("Slow").AddComponent<bubbleEffect> ().transform;
		var big = new GameObject ("Big").AddComponent<bubbleEffectBig> ().transform;
		var fast = new GameObject ("Fast").AddComponent<BubbleFast> ().transform;
		Run (0.3f);
		// BubbleFast tweens 0.3 s each, so it is at 0.9 after one tween and back to 1 (0.9 ×
		// 1/0.9) after two. bubbleEffect takes twice as long, reaching 0.9 at 0.6 s and 1 at 1.2
		// s.
		Assert.Equal (0.9, fast.localScale.x, 2);
		Run (0.3f);
		Assert.Equal (0.9, slow.localScale.x, 2);
		Assert.Equal (0.88, big.localScale.x, 2);
		Assert.Equal (1, fast.localScale.x, 2);
		Run (0.6f);
		Assert.Equal (1, slow.localScale.x, 2);
		Assert.Equal (1, big.localScale.x, 2);
	}

	[Fact]
	public void SpinTurnsAtItsSpeedAndEachEnableAcceleratesFromStandstill ()
	{
		var spin = new GameObject ("Spin").AddComponent<vp_Spin> ();
		var eased = new GameObject ("Eased").AddComponent<vp_Spin> ();
		eased.Accelerate = true;
		Run (1);
		// The plain spin turns 90 degrees in one second; the eased spin starts from rest, so it
		// has turned less.
		Assert.Equal (90, spin.transform.eulerAngles.y, 2);
		Assert.InRange (eased.transform.eulerAngles.y, 1, 89);
		eased.enabled = false;
		eased.enabled = true;
		float before = eased.transform.eulerAngles.y;
		Run (0.02f);
		// Re-enabling restarts the acceleration from standstill, so the next frame adds at most
		// 0.1 degree.
		Assert.InRange (eased.transform.eulerAngles.y - before, 0, 0.1);
	}
}
