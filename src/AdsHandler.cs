using UnityEngine;

/// <summary>
/// Sits beside AdmobVGScript on its persistent object, whose singleton check keeps one copy of both; shows the
/// interstitial AdmobVGScript preloaded and asks it for the next one.
/// </summary>
public class AdsHandler : MonoBehaviour {

	// Set by AdmobVGScript when an interstitial has loaded, cleared when one fails.
	public bool admobadspreloaded;

	public static AdsHandler Instance 
	{
		get { return AdmobVGScript.Instance.GetComponent<AdsHandler> (); }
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
