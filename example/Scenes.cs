// The scenes of the build, made in code as the Unity player would load them (no art): the tests build them the same way.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Fills the build list in index order: Main Menu 0, Level Selection 1, Level 1 to Level 10 at 2 to
/// 11, and Game Over 12. SceneManager.LoadSceneAsync(int) relies on these indices. Only the levels
/// and Game Over get builders, so loading either menu leaves a scene with only the kept objects.
/// </summary>
public static class Scenes
{
	public static void Install ()
	{
		// Cleared first, so a repeated call does not append duplicate names and shift the build
		// indices.
		Host.Scenes.Clear ();
		Host.Scenes.AddRange (new[] { "Main Menu", "Level Selection" });
		for (int n = 1; n <= 10; n++) {
			Host.Scenes.Add ("Level " + n);
			Host.Builders["Level " + n] = BuildLevel;
		}
		Host.Scenes.Add ("Game Over");
		Host.Builders["Game Over"] = BuildGameOver;
	}

	// What the first scene holds and keeps: AdsHandler goes beside AdmobVGScript, which keeps one copy of both.
	public static void BuildAds ()
	{
		// This is not a builder, so it must be called directly before the first load. Frame
		// destroys every object whose keep flag is unset at each scene load, so this object
		// survives only if one of its scripts calls DontDestroyOnLoad on it.
		var ads = new GameObject ("Ads");
		ads.AddComponent<AdsHandler> ();
		ads.AddComponent<AdmobVGScript> ();
		ads.AddComponent<AdMobEventHandler> ();
	}

	/// <summary>
	/// Deactivated before any frame runs, so Frame skips its behaviours until something calls
	/// SetActive(true), which wakes them.
	/// </summary>
	static GameObject Inactive (string name)
	{
		var g = new GameObject (name);
		g.SetActive (false);
		return g;
	}

	static GameObject MainCamera ()
	{
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		return camera;
	}

	public static void BuildLevel ()
	{
		// This is the only camera in a level, so Camera.main returns it with its bloom.
		MainCamera ().AddComponent<BloomOptimized> ();
		var ui = new GameObject ("UIManager").AddComponent<UIManager> ();
		ui.directionLight = new GameObject ("Directional Light").AddComponent<Light> ();
		ui.pauseMenu = Inactive ("Pause Menu");
		ui.loading = Inactive ("Loading");
		ui.controls = Inactive ("Controls");
		ui.exitpanel = Inactive ("Exit Panel");
		ui.goodJob = Inactive ("Good Job");
		ui.gameCompleted = Inactive ("Game Completed");
		ui.gameFailed = Inactive ("Game Failed");
		ui.timeText = new GameObject ("Time").AddComponent<Text> ();
		// The pulse starts disabled; the timer test expects it to be enabled once ten seconds
		// remain.
		ui.timeText.gameObject.AddComponent<bubbleEffect> ().enabled = false;
		ui.tutorial = new GameObject ("Tutorial").AddComponent<Text> ();
		ui.tutorial.gameObject.AddComponent<Typing> ();
		ui.message = "Catch the fruits before the time runs out!";
		ui.click = new AudioClip ();
		ui.source = ui.gameObject.AddComponent<AudioSource> ();
		ui.timewarning = Inactive ("Time Warning").AddComponent<AudioSource> ();
		var holder = new GameObject ("Fruits");
		foreach (var name in new[] { "Apple", "Banana", "Cherry" })
			new GameObject (name).transform.SetParent (holder.transform);
		// Children keep the order SetParent added them in, so index 2 is Cherry, and only that
		// fruit spins with Accelerate set.
		for (int i = 0; i < holder.transform.childCount; i++)
			holder.transform.GetChild (i).gameObject.AddComponent<vp_Spin> ().Accelerate = i == 2;
		new GameObject ("GamePlayManager").AddComponent<GamePlayManager> ().fruitsHolder = holder;
	}

	public static void BuildGameOver ()
	{
		MainCamera ();
		var screen = new GameObject ("GameOver").AddComponent<GameOver> ();
		screen.crash = Inactive ("Crash");
		screen.timeUp = Inactive ("Time Up");
		screen.levelComplete = Inactive ("Level Complete");
		screen.levelComplete.AddComponent<bubbleEffectBig> ();
		screen.levelSkipped = Inactive ("Level Skipped");
		screen.loading = Inactive ("Loading");
		screen.nextButton = new GameObject ("Next");
		screen.nextButton.AddComponent<Button> ();
		// Both pulses start disabled; the tests expect GameOver to enable the one on Next or
		// Restart that suits the outcome.
		screen.nextButton.AddComponent<BubbleFast> ().enabled = false;
		screen.restart = new GameObject ("Restart");
		screen.restart.AddComponent<BubbleFast> ().enabled = false;
		screen.clip = new AudioClip ();
	}
}
