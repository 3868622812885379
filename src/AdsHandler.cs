using UnityEngine;

/// <summary>
/// Single persistent instance that shows the interstitial AdmobVGScript preloaded and asks it for the next one.
/// </summary>
public class AdsHandler : MonoBehaviour {

	//singletone variable
	private static AdsHandler _instance;

	// Set by AdmobVGScript when an interstitial has loaded, cleared when one fails.
	public bool admobadspreloaded;

	public static AdsHandler Instance 
	{
		get { return _instance; }
	}

	void Awake(){

		//check singletone
		if (_instance == null) 
		{
			DontDestroyOnLoad (this.gameObject);
			_instance = this;
		}
		else if (_instance != this) 
		{
			Destroy (this.gameObject);
		}
	}

	void Start () {
		// The first interstitial is asked for when the game starts.
		AdmobVGScript.Instance.InitIntersetialAd ();
	}

	public void LoadAd()
	{
		if (admobadspreloaded) {
			admobadspreloaded = false;
			AdmobVGScript.Instance.ShowAdmob ();
		}
		AdmobVGScript.Instance.InitIntersetialAd ();
	}
}
