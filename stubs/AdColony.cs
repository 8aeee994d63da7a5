// Stand-in for the AdColony ads plug-in (AdColony). There is no ad network here: a request is
// answered at once with an ad of that zone, and showing it writes a line, then closes it.
using System;

namespace AdColony
{
    public class InterstitialAd
    {
        public string ZoneId { get; internal set; }
    }

    public class AppOptions
    {
        // The orientation enum ships with the game (src/AdColony), so it is held as an Enum here.
        public Enum AdOrientation { get; set; }
    }

    public class AdOptions
    {
        public bool ShowPrePopup { get; set; }
        public bool ShowPostPopup { get; set; }
    }

    public static class Ads
    {
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Console.WriteLine("AdColony ShowAd " + ad.ZoneId);
            OnClosed?.Invoke(ad);
        }

        internal static void Reset()
        {
            OnRequestInterstitial = null;
            OnExpiring = null;
            OnClosed = null;
            OnRewardGranted = null;
        }
    }
}
