/*
 * Loads and shows banner, interstitial and rewarded ads from Unity Ads, Chartboost, AdMob,
 * AdColony and StartApp, but only on Android and iOS. Start preloads each network once and fills
 * the static fields that hold loaded ads and ready flags, and the static Show methods read those
 * fields, so Start must have run first. ShowNonIncentiveAd and ShowIncentiveAd take a priority
 * string naming the network to try first, then fall through the others in a fixed order and show
 * at most one ad. Closed or expired ads are requested again. Every completed rewarded view ends in
 * the IncentiveAdReward event.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using StartApp;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

#pragma warning disable 0618
public class AdsNetwork : MonoBehaviour
{
    static string unityGameId = "YOUR_UNITY_GAME_ID";
    static string admobBannerId = "YOUR_ADMOB_BANNER_ID";
    static string admobInterstitialId1 = "YOUR_ADMOB_INTERSTITIAL_ID";
    static string admobInterstitialId2 = "YOUR_ADMOB_INTERSTITIAL_ID";
    /// <summary>
    /// Holds whichever of the two interstitial IDs the latest LoadAdmobInterstitial call picked.
    /// </summary>
    static string admobInterstitialId = string.Empty;
    static string adcolonyAppId = string.Empty;
    /// <summary>
    /// Zone 1 supplies adcolonyAd1, which the non-rewarded paths show, and zone 2 supplies
    /// adcolonyAd2, which the rewarded paths show.
    /// </summary>
    static string adcolonyZone1Id = string.Empty;
    static string adcolonyZone2Id = string.Empty;

    /// <summary>
    /// Per-instance counter that starts at 0 and goes up by one on every interstitial load; its
    /// parity picks which ID is loaded.
    /// </summary>
    int switchAdmobInterstitialId;
    static BannerView bannerView;
    static InterstitialAd admobInterstitial;
    /// <summary>
    /// A slot is null until OnRequestInterstitial delivers an ad for its zone, and becomes null
    /// again when that ad closes or expires; the show paths treat null as not ready.
    /// </summary>
    static AdColony.InterstitialAd adcolonyAd1 = null;
    static AdColony.InterstitialAd adcolonyAd2 = null;
    /// <summary>
    /// One listener serves every StartApp load, so each successful load sets the same static flag.
    /// </summary>
    static StartappAdEventListener startappAdEventListener = new StartappAdEventListener();
    /// <summary>
    /// True from onReceiveAd until the next StartApp show, which resets it and requests the next
    /// ad.
    /// </summary>
    static bool isStartappInterstitialLoaded = false;

    public delegate void AdReward();
    /// <summary>
    /// Raised once per completed rewarded view: by Unity Ads only on Finished, by Chartboost on its
    /// completion delegate, and by AdColony only when success is true; subscribers grant the reward
    /// themselves.
    /// </summary>
    public static event AdReward IncentiveAdReward;

    void Start()
    {
        // On any other platform no ad library is touched, so the static ad fields stay null and
        // the banner helpers do nothing.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            InitializeUnityAdvertisement();
            CacheChartboostInterstitial();
            CacheChartboostRewardedVideo();
            SetupChartboostDelegate();
            LoadAdmobBanner();
            LoadAdmobInterstitial();
            ConfigureAdcolonyAds();
            RequestAdcolonyAd();
            RegisterForAdcolonyAdsCallbacks();
            InitializeStartappSDK();
            LoadStartappInterstitial();
        }
    }

    /// <summary>
    /// OnGUI can run several times per frame, so ShowStartappSplash is called on every GUI event
    /// while ads are not removed.
    /// </summary>
    void OnGUI()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ShowStartappSplash();
        }
    }

    //......................................START UNITY ADS
    void InitializeUnityAdvertisement()
    {
        if (Advertisement.isSupported)
        {
            // The second argument turns test mode off.
            Advertisement.Initialize(unityGameId, false);
        }
    }
    //......................................END UNITY ADS


    //......................................START CHARTBOOST ADS
    void CacheChartboostInterstitial()
    {
        // Cached at HomeScreen, which is the same location every show path checks and shows at.
        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
    }
    void CacheChartboostRewardedVideo()
    {
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
    }
    void SetupChartboostDelegate()
    {
        // Removing before adding keeps a single subscription even if Start runs again, so one
        // completed video cannot raise the reward twice; this works because the handler is static.
        Chartboost.didCompleteRewardedVideo -= HandleChartboostVideoReward;
        Chartboost.didCompleteRewardedVideo += HandleChartboostVideoReward;
    }
    //......................................END CHARTBOOST ADS


    //......................................START ADMOB ADS
    void LoadAdmobBanner()
    {
        // RemoveAds reads as "No" when it was never set; any other stored value, such as the "Yes"
        // written by Purchaser, skips the banner and leaves bannerView null.
        if (PlayerPrefs.GetString("RemoveAds", "No").Equals("No"))
        {
            bannerView = new BannerView(admobBannerId, AdSize.SmartBanner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }
    /// <summary>
    /// Static, so any script can call it without a reference; the null check covers non-mobile
    /// platforms and removed ads, where no banner exists.
    /// </summary>
    public static void ShowAdmobBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }
    public static void HideAdmobBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    public static void DestroyAdmobBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    /// <summary>
    /// Example: the first call moves the counter from 0 to 1, which is odd, so ID 2 loads; after
    /// that ad closes the counter reaches 2 and ID 1 loads, and the two IDs alternate from then on.
    /// </summary>
    void LoadAdmobInterstitial()
    {
        switchAdmobInterstitialId = switchAdmobInterstitialId + 1;
        if (switchAdmobInterstitialId % 2 == 0) //Even Number
        {
            admobInterstitialId = admobInterstitialId1;
        }
        else //Odd Number
        {
            admobInterstitialId = admobInterstitialId2;
        }
        // A new InterstitialAd is built on each load because the close handler destroys the
        // previous one.
        admobInterstitial = new InterstitialAd(admobInterstitialId);
        AdRequest requestInterstitial = new AdRequest.Builder().Build();
        admobInterstitial.LoadAd(requestInterstitial);
        // The close handler chains into the next load, which keeps an interstitial queued after
        // every show.
        admobInterstitial.OnAdClosed += HandleAdmobInterstitialOnAdClosed;
    }
    void HandleAdmobInterstitialOnAdClosed(object sender, EventArgs args)
    {
        // Releases the shown ad before LoadAdmobInterstitial replaces the static field.
        admobInterstitial.Destroy();
        LoadAdmobInterstitial();
    }
    //......................................END ADMOB ADS



    //......................................START ADCOLONY ADS
    void ConfigureAdcolonyAds()
    {
        AdColony.AppOptions appOptions = new AdColony.AppOptions();
        appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;

        // Both zones are registered here because they are the ones requested later.
        string[] allZoneIds = { adcolonyZone1Id, adcolonyZone2Id };
        AdColony.Ads.Configure(adcolonyAppId, appOptions, allZoneIds);
    }
    void RequestAdcolonyAd()
    {
        // Zone 1 is requested with default options, while zone 2 gets pre and post popups around
        // its video.
        AdColony.Ads.RequestInterstitialAd(adcolonyZone1Id, null);

        AdColony.AdOptions adOptions = new AdColony.AdOptions();
        adOptions.ShowPrePopup = true;
        adOptions.ShowPostPopup = true;
        AdColony.Ads.RequestInterstitialAd(adcolonyZone2Id, adOptions);
    }
    void RegisterForAdcolonyAdsCallbacks()
    {
        // Routes each delivered ad into the slot for its zone; an ad from any other zone is
        // dropped.
        AdColony.Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad) =>
        {
            if (ad.ZoneId.Equals(adcolonyZone1Id))
            {
                adcolonyAd1 = ad;
            }
            else if (ad.ZoneId.Equals(adcolonyZone2Id))
            {
                adcolonyAd2 = ad;
            }
        };

        // An expired ad cannot be shown, so its slot is cleared and the same zone is requested
        // again; the refill passes no options.
        AdColony.Ads.OnExpiring += (AdColony.InterstitialAd ad) =>
        {
            ForgetAdcolonyAd(ad);
            AdColony.Ads.RequestInterstitialAd(ad.ZoneId, null);
        };

        AdColony.Ads.OnClosed += (AdColony.InterstitialAd ad) =>
        {
            ForgetAdcolonyAd(ad);
            AdColony.Ads.RequestInterstitialAd(ad.ZoneId, null);
        };

        // The zone, name and amount are ignored, so every successful AdColony reward is the same
        // event, and the subscribers decide what to grant.
        AdColony.Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) =>
        {
            if (success)
            {
                HandleAdcolonyVideoReward();
            }
        };
    }
    /// <summary>
    /// A shown or expired ad can't be shown again, so it is dropped until its refill arrives.
    /// </summary>
    static void ForgetAdcolonyAd(AdColony.InterstitialAd ad)
    {
        if (ad == adcolonyAd1)
        {
            adcolonyAd1 = null;
        }
        else if (ad == adcolonyAd2)
        {
            adcolonyAd2 = null;
        }
    }
    //......................................END ADCOLONY ADS

    //......................................START STARTAPP ADS
    void InitializeStartappSDK()
    {
        StartAppWrapper.init();
    }
    void ShowStartappSplash()
    {
        // Uses the same RemoveAds gate as the banner.
        if (PlayerPrefs.GetString("RemoveAds", "No").Equals("No"))
        {
            StartAppWrapper.showSplash();
        }
    }
    /// <summary>
    /// Static because the static show paths call it right after showing, to queue the next
    /// interstitial.
    /// </summary>
    static void LoadStartappInterstitial()
    {
        StartAppWrapper.loadAd(startappAdEventListener);
    }
    public class StartappAdEventListener : StartAppWrapper.AdEventListener
    {
        public void onReceiveAd()
        {
            isStartappInterstitialLoaded = true;
        }

        /// <summary>
        /// A failed load leaves the flag false and requests nothing further, so StartApp stays out
        /// of the fallback chains until another load succeeds.
        /// </summary>
        public void onFailedToReceiveAd()
        {
        }
    }
    //......................................END STARTAPP ADS



    public static void ShowNonIncentiveAd(string priority)
    {
        // Priority must be non-null and exactly one of "unity", "chartboost", "admob", "adcolony"
        // or "startapp"; any other value shows nothing. Example: with "admob", if the AdMob
        // interstitial is not loaded but Unity Ads is ready, Unity Ads shows and nothing else is
        // tried. The AdMob checks expect admobInterstitial to be set, which happens in Start.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (PlayerPrefs.GetString("RemoveAds", "No").Equals("No"))
            {
                if (priority.Equals("unity"))
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.showInterstitial(CBLocation.HomeScreen);
                    }
                    else if (admobInterstitial.IsLoaded())
                    {
                        admobInterstitial.Show();
                    }
                    else if (adcolonyAd1 != null)
                    {
                        AdColony.Ads.ShowAd(adcolonyAd1);
                    }
                    else if (isStartappInterstitialLoaded)
                    {
                        // The flag is reset and a new load starts right after showing, so the ad
                        // that was just used is not counted as ready again.
                        StartAppWrapper.showAd(); isStartappInterstitialLoaded = false; LoadStartappInterstitial();
                    }
                }
                else if (priority.Equals("chartboost"))
                {
                    if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.showInterstitial(CBLocation.HomeScreen);
                    }
                    else if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    else if (admobInterstitial.IsLoaded())
                    {
                        admobInterstitial.Show();
                    }
                    else if (adcolonyAd1 != null)
                    {
                        AdColony.Ads.ShowAd(adcolonyAd1);
                    }
                    else if (isStartappInterstitialLoaded)
                    {
                        StartAppWrapper.showAd(); isStartappInterstitialLoaded = false; LoadStartappInterstitial();
                    }
                }
                else if (priority.Equals("admob"))
                {
                    if (admobInterstitial.IsLoaded())
                    {
                        admobInterstitial.Show();
                    }
                    else if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.showInterstitial(CBLocation.HomeScreen);
                    }
                    else if (adcolonyAd1 != null)
                    {
                        AdColony.Ads.ShowAd(adcolonyAd1);
                    }
                    else if (isStartappInterstitialLoaded)
                    {
                        StartAppWrapper.showAd(); isStartappInterstitialLoaded = false; LoadStartappInterstitial();
                    }
                }
                // The AdColony-first chain still goes through every other network, using StartApp
                // as its last resort.
                if (priority.Equals("adcolony"))
                {
                    Debug.Log(priority);

                    if (adcolonyAd1 != null)
                    {
                        AdColony.Ads.ShowAd(adcolonyAd1);
                    }
                    else if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.showInterstitial(CBLocation.HomeScreen);
                    }
                    else if (admobInterstitial.IsLoaded())
                    {
                        admobInterstitial.Show();
                    }
                    else if (isStartappInterstitialLoaded)
                    {
                        StartAppWrapper.showAd(); isStartappInterstitialLoaded = false; LoadStartappInterstitial();
                    }
                }
                else if (priority.Equals("startapp"))
                {
                    if (isStartappInterstitialLoaded)
                    {
                        StartAppWrapper.showAd(); isStartappInterstitialLoaded = false; LoadStartappInterstitial();
                    }
                    else if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.showInterstitial(CBLocation.HomeScreen);
                    }
                    else if (admobInterstitial.IsLoaded())
                    {
                        admobInterstitial.Show();
                    }
                    else if (adcolonyAd1 != null)
                    {
                        AdColony.Ads.ShowAd(adcolonyAd1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only "unity", "chartboost" and "adcolony" are handled, and other priorities show nothing.
    /// RemoveAds is not checked, so rewarded ads stay available after that purchase.
    /// </summary>
    public static void ShowIncentiveAd(string priority)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (priority.Equals("unity"))
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    ShowOptions options = new ShowOptions();
                    // Unity Ads reports the outcome only through this callback, so every Unity
                    // rewarded show must set it; Chartboost and AdColony report through the
                    // handlers registered in Start.
                    options.resultCallback = HandleUnityAdvertisementReward;
                    Advertisement.Show("rewardedVideo", options);
                }
                else if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
                {
                    Chartboost.showRewardedVideo(CBLocation.HomeScreen);
                }
                else if (adcolonyAd2 != null)
                {
                    AdColony.Ads.ShowAd(adcolonyAd2);
                }
            }
            else if (priority.Equals("chartboost"))
            {
                if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
                {
                    Chartboost.showRewardedVideo(CBLocation.HomeScreen);
                }
                else if (Advertisement.IsReady("rewardedVideo"))
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = HandleUnityAdvertisementReward;
                    Advertisement.Show("rewardedVideo", options);
                }
                else if (adcolonyAd2 != null)
                {
                    AdColony.Ads.ShowAd(adcolonyAd2);
                }
            }
            else if (priority.Equals("adcolony"))
            {
                if (adcolonyAd2 != null)
                {
                    AdColony.Ads.ShowAd(adcolonyAd2);
                }
                else if (Advertisement.IsReady("rewardedVideo"))
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = HandleUnityAdvertisementReward;
                    Advertisement.Show("rewardedVideo", options);
                }
                else if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
                {
                    Chartboost.showRewardedVideo(CBLocation.HomeScreen);
                }
            }
        }
    }

    /// <summary>
    /// Skipped and any other result grant nothing; only Finished raises the reward.
    /// </summary>
    static void HandleUnityAdvertisementReward(ShowResult showResult)
    {
        switch (showResult)
        {
            case ShowResult.Skipped:
                break;
            case ShowResult.Finished:
                if (IncentiveAdReward != null)
                {
                    IncentiveAdReward();
                }
                break;
        }
    }
    /// <summary>
    /// The location and reward amount are ignored, and any completed Chartboost video raises the
    /// same event.
    /// </summary>
    static void HandleChartboostVideoReward(CBLocation location, int reward)
    {
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }
    void HandleAdcolonyVideoReward()
    {
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }
}
