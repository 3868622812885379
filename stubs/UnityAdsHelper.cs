// Stand-in for the Unity Ads helper (an ad service, not rebuilt): it logs the placement it shows.
using UnityEngine;

public static class UnityAdsHelper
{
	public static void ShowAd (string placement) => Debug.Log ("UnityAdsHelper shows " + placement);
}
