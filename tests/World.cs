using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a fresh world on an Android player, with the ads object of the first scene, as the start does.
public abstract class World
{
	protected StringWriter log = new StringWriter ();

	protected World ()
	{
		Host.Reset ();
		Scenes.Install ();
		Application.platform = RuntimePlatform.Android;
		Console.SetOut (log);
		Scenes.BuildAds ();
	}

	protected static void Run (float seconds) => Host.Run (seconds);

	protected static string Scene => SceneManager.GetActiveScene ().name;

	protected static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();

	// Loads a scene at the end of a frame; its objects wake on the next one.
	protected static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		Host.Frame (0);
	}

	// Loads level n as the level selection does, and runs its first frame.
	protected static UIManager Level (int n)
	{
		PlayerPrefs.SetInt ("Level", n);
		Load ("Level " + n);
		Run (0.02f);
		return UIManager.instance;
	}

	// Plays level n to its end, as the level's gameplay does, onto the Game Over screen.
	protected static GameOver Finish (int n)
	{
		Level (n).isGameCompleted = true;
		Run (0.04f);
		return Get<GameOver> ("GameOver");
	}
}
