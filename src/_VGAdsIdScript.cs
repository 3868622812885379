/// <summary>
/// The game's ad unit ids.
/// </summary>
public class _VGAdsIdScript {

	// Google's published test interstitial id.
	public static string _AdmobAndroidIntersetialID = "ca-app-pub-3940256099942544/1033173712";
}
