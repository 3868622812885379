// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): an interstitial answers its load on the
// next frame, loaded for any non-empty ad unit id, and is closed by the viewer as soon as it is shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs { }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public bool IsLoaded () => loaded;

		public void LoadAd (AdRequest request) => Host.later.Add (() => {
			loaded = !string.IsNullOrEmpty (adUnitId);
			if (loaded)
				OnAdLoaded?.Invoke (this, EventArgs.Empty);
			else
				OnAdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs ());
		});

		public void Show ()
		{
			if (!loaded)
				return;
			loaded = false;
			Host.Safe (() => OnAdOpening?.Invoke (this, EventArgs.Empty));
			Host.Safe (() => OnAdClosed?.Invoke (this, EventArgs.Empty));
		}
	}
}
