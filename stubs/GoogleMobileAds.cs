// Stand-in for the AdMob plug-in (GoogleMobileAds.Api). There is no ad network here: a banner
// keeps its loaded, shown, hidden or destroyed state; an interstitial is ready after LoadAd, and
// showing it writes a line, then closes it.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        // Host-facing: what a person would see of the banner.
        public string State { get; private set; } = "new";

        public void LoadAd(AdRequest request)
        {
            State = "loaded";
            Console.WriteLine("AdMob BannerView.LoadAd " + adUnitId);
        }

        public void Show()
        {
            State = "shown";
        }

        public void Hide()
        {
            State = "hidden";
        }

        public void Destroy()
        {
            State = "destroyed";
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("AdMob InterstitialAd.Show " + adUnitId);
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
