/*
 * Runs one level's countdown and in-game menus. Awake reads the level number and applies the
 * stored graphics setting, and Start sets the time limit and types the tutorial on level 1. Each
 * frame, Update counts down, shows the time left, picks an earning tier and checks for an end
 * state. An end state writes GameOver, Time and, on completion, Earning to PlayerPrefs, then loads
 * "Game Over". Buttons and Escape pause, resume, restart, skip or exit, with Time.timeScale at
 * 0.001 while a panel is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using System;

public class UIManager : MonoBehaviour {

	public static UIManager instance;

	// game menu message
	public GameObject pauseMenu;
	public GameObject loading;
	public GameObject controls;
	public GameObject exitpanel;
	public GameObject goodJob;
	public GameObject gameCompleted;
	public GameObject gameFailed;
	TimeSpan remianingTime;
	public Text timeText,tutorial;
	public string message;

	[HideInInspector]
	public bool isPause,isGameCompleted,gameOver;

	[HideInInspector]
	int levelNum;

	[HideInInspector]
	int earning;

	float mytime;

	public AudioClip click;

	public AudioSource source,timewarning;

	bool isExit;

	public Light directionLight;

	void Awake()
	{
		levelNum = PlayerPrefs.GetInt ("Level");
		CheckSettings ();
	}

	void CheckSettings()
	{
		// Settings 0 and 1 both turn shadows and bloom off, 2 turns hard shadows and bloom on, and
		// any other value leaves the scene as built; Camera.main must exist.
		if (PlayerPrefs.GetInt ("Settings") == 0) {
			directionLight.shadows = LightShadows.None;
			if(Camera.main.GetComponent<BloomOptimized> ()){
				Camera.main.GetComponent<BloomOptimized> ().enabled = false;
			}

		}

		if (PlayerPrefs.GetInt ("Settings") == 1) {
			directionLight.shadows = LightShadows.None;
			if (Camera.main.GetComponent<BloomOptimized> ()) {
				Camera.main.GetComponent<BloomOptimized> ().enabled = false;
			}
		}

		if (PlayerPrefs.GetInt ("Settings") == 2) {
			directionLight.shadows = LightShadows.Hard;
			if (Camera.main.GetComponent<BloomOptimized> ()) {
				Camera.main.GetComponent<BloomOptimized> ().enabled = true;
			}
		}
	}
	void Start()
	{

		if (levelNum == 1) {
			tutorial.GetComponent<Typing> ().Typer (message, 1f);
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AudioListener.volume = 1;
		Time.timeScale = 1;
		instance = this;
		SetLevelValues ();

	}

	void Update () {

		//initialize timer start
		if (!isPause) {
			mytime-= Time.deltaTime;
			remianingTime = TimeSpan.FromSeconds (mytime);

			//whatch user the remaining time

			if(remianingTime >TimeSpan.FromSeconds(60)){
				// TimeSpan prints as hh:mm:ss with an optional fraction, so 90 seconds gives
				// "00:01:30.x" and Substring(4,4) yields "1:30"; the else branch's Substring(6,2)
				// yields the seconds, e.g. "45" for 45.3.
				timeText.text =" "+remianingTime.ToString ().Substring (4,4);
			}
			else{
				timeText.text =" "+remianingTime.ToString ().Substring (6,2) + " Sec";
			}

			if (mytime <= 11) {
				timeText.GetComponent<bubbleEffect> ().enabled = true;
				timeText.GetComponent<Text> ().color = Color.red;
				timewarning.gameObject.SetActive (true);
			}
		}

		//Earning condition
		if (mytime <= 4800 && mytime >= 350) {
			// Tiers by time left: 200 seconds gives 440, 120 gives 420, 50 gives 150 and under 10
			// gives 0; the tier is stored only when the level is completed.
			earning = 450;
		} else if (mytime < 350 && mytime >= 151) {
			earning = 440;
		} else if (mytime < 151 && mytime >= 100) {
			earning = 420;
		} else if (mytime < 100 && mytime >= 10) {
			earning = 150;
		} else {
			earning = 0;

		}

		//initialize timer end

		GameOverController ();

		//controll pause menu through android/ios keyboards
		if (Input.GetKeyDown (KeyCode.Escape) && !isPause && !isExit) {
			ClickFun ();
			// The exit panel slows time instead of setting isPause, so deltaTime shrinks a
			// thousandfold and the countdown nearly halts; a second Escape closes the panel.
			Time.timeScale = 0.001f;
			exitpanel.SetActive (true);
			isExit = true;
		} else if (Input.GetKeyDown (KeyCode.Escape) && isPause) {
			ClickFun ();
			Resume ();
		} else if (Input.GetKeyDown (KeyCode.Escape) && isExit) {
			ClickFun ();
			Time.timeScale = 1;
			exitpanel.SetActive (false);
			isExit = false;
		}

	}
	public void Yes()
	{
		ClickFun ();
		SceneManager.LoadScene ("Level Selection");
	}
	public void No()
	{
		ClickFun ();
		Time.timeScale = 1;
		exitpanel.SetActive (false);
		isExit = false;
	}


	public void SkipLevel()
	{
		ClickFun ();
		PlayerPrefs.SetString ("GameOver", "LevelSkiped");
		loading.SetActive (true);
		if (PlayerPrefs.GetInt ("Purchasing", 0) == 1) {
			SceneManager.LoadScene ("Game Over");
		} else {
			// Started by name, so the string must match the coroutine method's name exactly; a
			// rename is not caught at compile time.
			StartCoroutine ("LevelSkiped");
		}
	}


	public void ClickFun()
	{
		source.PlayOneShot (click, 1);
	}

	void GameOverController()
	{
		if (!isPause) {
			// Time-up wins when it coincides with completion or a crash; those two flags are
			// cleared after the load call so they don't fire again on later frames.
			if (mytime <= 0) {
				PlayerPrefs.SetString ("GameOver", "TimeUp");
				PlayerPrefs.SetInt ("Time", 0);
				SceneManager.LoadScene ("Game Over");
			} else if (isGameCompleted) {
				PlayerPrefs.SetString ("GameOver", "LevelCompleted");
				PlayerPrefs.SetInt ("Earning", earning);
				PlayerPrefs.SetInt ("Time", (int)mytime);
				SceneManager.LoadScene ("Game Over");
				isGameCompleted = false;
			} else if (gameOver) {
				PlayerPrefs.SetString ("GameOver", "Crash");
				PlayerPrefs.SetInt ("Time", (int)mytime);
				SceneManager.LoadScene ("Game Over");
				gameOver = false;
			}
		}
	}

	void SetLevelValues()
	{
		PlayerPrefs.SetInt ("Earning", 0);
		// Levels 1 to 10 get fixed limits in seconds; any other number leaves mytime at 0, so the
		// first Update reports TimeUp.
		switch (levelNum) {
		case 1:
			mytime = 500;
			break;
		case 2:
			mytime = 120;
			break;
		case 3:
			mytime = 150;
			break;
		case 4:
			mytime = 170;
			break;
		case 5:
			mytime = 200;
			break;
		case 6:
			mytime = 220;
			break;
		case 7:
			mytime = 250;
			break;
		case 8:
			mytime = 270;
			break;
		case 9:
			mytime = 300;
			break;
		case 10:
			mytime = 350;
			break;
		}
	}

	//btn navigation start
	public void Home()
	{
		ClickFun ();
		SceneManager.LoadSceneAsync ("Main Menu");
	}

	public void PauseBtnFun()
	{
		ClickFun ();
		pauseMenu.SetActive (true);
		isPause = true;
		Camera.main.GetComponent<AudioSource> ().mute = true;
		Time.timeScale = 0.001f;
	}

	public void Resume()
	{
		ClickFun ();
		pauseMenu.SetActive (false);
		isPause = false;
		Time.timeScale = 1;
		Camera.main.GetComponent<AudioSource> ().mute = false;
	}

	public void Restart()
	{
		ClickFun ();
		loading.SetActive (true);
		if (PlayerPrefs.GetInt ("Purchasing", 0) == 1) {
			SceneManager.LoadSceneAsync (SceneManager.GetActiveScene ().buildIndex);
		} else {
			StartCoroutine (LoadAds ());
		}
		// Set after LoadAds starts but before its wait counts down, so the two-second wait runs at
		// normal speed even when Restart comes from the paused menu.
		Time.timeScale = 1;
	}

	IEnumerator LoadAds()
	{
		yield return new WaitForSeconds (2);

		SceneManager.LoadSceneAsync (SceneManager.GetActiveScene ().buildIndex);

		if (Application.platform == RuntimePlatform.Android) 
		{
			AdsHandler.Instance.LoadAd ();
		}
		StopCoroutine (LoadAds ());
	}
	//btn navigation end

	IEnumerator LevelSkiped()
	{
		yield return new WaitForSeconds (2);
		SceneManager.LoadScene ("Game Over");
		UnityAdsHelper.ShowAd ("rewardedVideo");
		StopCoroutine (LevelSkiped ());
	}
}
