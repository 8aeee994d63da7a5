using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // The client defines the public interface for IAdLoaderClient delegates.
    public interface IAdLoaderClient
    {
		// Called when an native ad request resulted in an error.
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an native custom template ad has loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		/// <summary>
		/// Results arrive only through the two events above, so handlers should be attached before
		/// LoadAd is called.
		/// </summary>
		void LoadAd(AdRequest request);
	}
}
