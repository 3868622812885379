/*
 * Owns one AdMob interstitial for the life of the app. OnEnable builds it from the shared Android
 * ad unit ID and attaches five event handlers. Start keeps the object across scenes and requests
 * an ad, and ShowAdmob displays it. Most handlers only log when debug is set. Load failure and
 * close also hide an active object named "Loading", so a loading screen does not stay up once the
 * ad flow ends.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobEventHandler : MonoBehaviour {

	//Admob instance for interstitial Ad
	public InterstitialAd _AdmobInterstitialAd;
	/// <summary>
	/// When true, each ad event handler writes its name to the Unity log; the close handler logs
	/// one further line regardless.
	/// </summary>
	public bool debug;

	void OnEnable() {
		
		//Admob Interstitial Ad event Listner
		_AdmobInterstitialAd = new InterstitialAd(_VGAdsIdScript._AdmobAndroidIntersetialID);
		_AdmobInterstitialAd.OnAdClosed += new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdClosed);
		_AdmobInterstitialAd.OnAdFailedToLoad += new System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs>(_AdmobInterstitialAd_OnAdFailedToLoad);
		_AdmobInterstitialAd.OnAdLeavingApplication += new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdLeavingApplication);
		_AdmobInterstitialAd.OnAdLoaded += new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdLoaded);
		_AdmobInterstitialAd.OnAdOpening += new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdOpening);

	}


	void OnDisable() {

		// Removing freshly built delegates still detaches the handlers, because delegates compare
		// equal when they wrap the same method on the same instance.
		_AdmobInterstitialAd.OnAdClosed -= new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdClosed);
		_AdmobInterstitialAd.OnAdFailedToLoad -= new System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs>(_AdmobInterstitialAd_OnAdFailedToLoad);
		_AdmobInterstitialAd.OnAdLeavingApplication -= new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdLeavingApplication);
		_AdmobInterstitialAd.OnAdLoaded -= new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdLoaded);
		_AdmobInterstitialAd.OnAdOpening -= new System.EventHandler<System.EventArgs>(_AdmobInterstitialAd_OnAdOpening);
	}

	void Start()
	{
		// Keeps this object, its ad and the attached handlers alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
		// Loads the interstitial made in OnEnable, which carries the handlers.
		_AdmobInterstitialAd.LoadAd (new AdRequest.Builder ().Build ());
	}
	public void ShowAdmob()
	{

		// Shows whatever ad the instance holds, so OnEnable must already have created it.
		_AdmobInterstitialAd.Show();
		print ("Ab Chal gya ha");
	}
	#region ADMOB INTERSETIAL EVENT HANDLERS
	void _AdmobInterstitialAd_OnAdOpening(object sender, System.EventArgs e)
	{
		if(debug)
			Debug.Log (this.GetType().ToString() + "- OnAdOpening() was fired ");
	}

	void _AdmobInterstitialAd_OnAdLoaded(object sender, System.EventArgs e)
	{
		if(debug)
			Debug.Log (this.GetType().ToString() + "- OnAdLoaded() was fired ");
	}

	void _AdmobInterstitialAd_OnAdLeavingApplication(object sender, System.EventArgs e)
	{
		if(debug)
			Debug.Log (this.GetType().ToString() + "- OnAdLeavingApplication() was fired ");
	}

	void _AdmobInterstitialAd_OnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e)
	{
		if(debug)
			Debug.Log (this.GetType().ToString() + "- OnAdFailedToLoad() was fired ");
		// Find returns null when no "Loading" is active, as in a later scene.
		GameObject.Find ("Loading")?.SetActive (false);
	}

	void _AdmobInterstitialAd_OnAdClosed(object sender, System.EventArgs e)
	{
		if(debug)
			Debug.Log (this.GetType().ToString() + "- OnCloseAd() was fired ");
		GameObject.Find ("Loading")?.SetActive (false);
		Debug.Log ("Admob Closed");
	}
	#endregion
}
