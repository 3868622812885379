/*
 * Keeps a single persistent AdMob interstitial manager. Awake makes the first instance the shared
 * Instance and destroys later copies. InitIntersetialAd creates and requests an ad and attaches
 * handlers, and ShowAdmob displays it. Load results reach AdsHandler.Instance through its
 * admobadspreloaded flag, which is set on load and cleared on failure. Close and failure also hide
 * an active "Loading" object.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobVGScript : MonoBehaviour {

	//singletone variable
	private static AdmobVGScript _instance;

	private InterstitialAd interstitial;

	public static AdmobVGScript Instance 
	{
		get { return _instance; }
	}

	void Awake(){

		//check singletone
		if (_instance == null) 
		{
			DontDestroyOnLoad (this.gameObject);
			// A copy arriving with a later scene finds _instance already set and destroys its own
			// GameObject, so only the first survives.
			_instance = this;
		}
		else if (_instance != this) 
		{    
			Destroy (this.gameObject);
		}
	}

	void Start () {

	}
	public void InitIntersetialAd()
	{
		string adUnitId = _VGAdsIdScript._AdmobAndroidIntersetialID;

		// Each call replaces the previous interstitial; the handlers below are attached afresh to
		// the new one.
		interstitial = new InterstitialAd(adUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);

		interstitial.OnAdClosed += new System.EventHandler<System.EventArgs>(_interstitial_OnAdClosed);
		interstitial.OnAdFailedToLoad += new System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs>(_interstitial_OnAdFailedToLoad);
		interstitial.OnAdLeavingApplication += new System.EventHandler<System.EventArgs>(_interstitial_OnAdLeavingApplication);
		interstitial.OnAdLoaded += new System.EventHandler<System.EventArgs>(_interstitial_OnAdLoaded);
		interstitial.OnAdOpening += new System.EventHandler<System.EventArgs>(_interstitial_OnAdOpening);

		// Covers an ad already reported as loaded when this check runs; otherwise the OnAdLoaded
		// handler sets the flag later.
		if (interstitial.IsLoaded()) {
			AdsHandler.Instance.admobadspreloaded = true;
		}
	}
	public void ShowAdmob()
	{
		interstitial.Show ();
	}
	#region ADMOB INTERSETIAL EVENT HANDLERS
	void _interstitial_OnAdOpening(object sender, System.EventArgs e)
	{
		Debug.Log (this.GetType().ToString() + "- OnAdOpening() was fired ");
	}

	void _interstitial_OnAdLoaded(object sender, System.EventArgs e)
	{
		Debug.Log (this.GetType().ToString() + "- OnAdLoaded() was fired ");
		AdsHandler.Instance.admobadspreloaded = true;
	}

	void _interstitial_OnAdLeavingApplication(object sender, System.EventArgs e)
	{
		Debug.Log (this.GetType().ToString() + "- OnAdLeavingApplication() was fired ");
	}

	void _interstitial_OnAdClosed(object sender, System.EventArgs e)
	{
		Debug.Log (this.GetType().ToString() + "- OnCloseAd() was fired ");
		// Find returns null when no "Loading" is active, as after the next scene has loaded.
		GameObject.Find ("Loading")?.SetActive (false);
	}

	void _interstitial_OnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e)
	{
		Debug.Log (this.GetType().ToString() + "- OnAdFailedToLoad() was fired ");
		AdsHandler.Instance.admobadspreloaded = false;
		GameObject.Find ("Loading")?.SetActive (false);
	}
	#endregion
}
