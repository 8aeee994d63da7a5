/*
 * Exercises the game's ads, in-app purchases, promotion screens, back-key handling and sounds
 * through the shared GameTest harness. Each test loads scene 0, calls components or static ad
 * methods directly, then checks recorded calls, PlayerPrefs values or scene objects. Engine.Step
 * and Engine.Run advance simulated time so timed behaviour, such as banner rotation, can be
 * observed. The second argument to Load separates the mobile ad test from the test that expects no
 * ad activity, and the purchase test turns on UnityPurchasing.paysForTests before expecting any
 * credit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>Ads, purchases, promotions, the back key and sound.</summary>
public class ServiceTests : GameTest
{
    [Fact]
    public void AdsSetUpOnMobileAndShowTheFirstReadyNetworkOfEachPriority()
    {
        // AdColony is asked for ads before its callbacks are registered, so its ad is ready
        // only from the menu's second load on.
        Load(0, true);
        Load(0, true);
        // One banner load per menu load, so the two loads above give a count of two.
        Assert.Equal(2, Count("BannerView.LoadAd"));
        AdsNetwork.ShowNonIncentiveAd("unity");
        Assert.Equal(1, Count("Advertisement.Show"));
        AdsNetwork.ShowNonIncentiveAd("chartboost");
        Assert.Equal(1, Count("Chartboost showInterstitial"));
        AdsNetwork.ShowNonIncentiveAd("admob");
        AdsNetwork.ShowNonIncentiveAd("admob");
        // Both requests to the same network are shown, so an interstitial is available again after
        // it has been shown once.
        Assert.Equal(2, Count("AdMob InterstitialAd.Show"));
        AdsNetwork.ShowNonIncentiveAd("startapp");
        Assert.Equal(1, Count("StartApp showAd"));
        AdsNetwork.ShowNonIncentiveAd("adcolony");
        Assert.Equal(1, Count("AdColony ShowAd"));
        // Checked again to show that the later requests went to their own networks and did not
        // fall back to this one.
        Assert.Equal(1, Count("Advertisement.Show"));

        int rewards = 0;
        // The handler is removed right after the single show, because IncentiveAdReward is a
        // static event that would otherwise keep counting in later tests.
        AdsNetwork.AdReward reward = () => rewards++;
        AdsNetwork.IncentiveAdReward += reward;
        AdsNetwork.ShowIncentiveAd("unity");
        AdsNetwork.IncentiveAdReward -= reward;
        Assert.Equal(1, Count("Advertisement.Show rewardedVideo"));
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void AdsDoNothingOnOtherPlatforms()
    {
        Load(0);
        // One step lets start-up code run before the ad calls, so the zero counts below are not
        // just a timing effect.
        Engine.Step(0.1f);
        AdsNetwork.ShowNonIncentiveAd("unity");
        AdsNetwork.ShowIncentiveAd("chartboost");
        Assert.Equal(0, Ads());
        Assert.Equal(0, Count("LoadAd"));
    }

    [Fact]
    public void PurchasesCreditNothingUnpaidAndEachPackWhenPaid()
    {
        Load(0);
        var purchaser = Scenes.Get<Purchaser>();
        purchaser.BuyNonConsumable(Purchaser.removeAdsProductId);
        purchaser.BuyConsumable(Purchaser.goldPack1ProductId);
        // Before paysForTests is set, neither purchase writes anything; an unset PlayerPrefs
        // string reads as empty and an unset int as zero.
        Assert.Equal("", PlayerPrefs.GetString("RemoveAds"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));

        UnityPurchasing.paysForTests = true;
        purchaser.BuyNonConsumable(Purchaser.removeAdsProductId);
        Assert.Equal("Yes", PlayerPrefs.GetString("RemoveAds"));
        var packs = new[]
        {
            (Purchaser.goldPack1ProductId, "Gold", 500), (Purchaser.goldPack2ProductId, "Gold", 2000), (Purchaser.goldPack3ProductId, "Gold", 5000),
            (Purchaser.cashPack1ProductId, "Cash", 5000), (Purchaser.cashPack2ProductId, "Cash", 20000), (Purchaser.cashPack3ProductId, "Cash", 50000)
        };
        // Each expected number is the value PlayerPrefs holds for that key right after the
        // purchase; the earlier unpaid gold purchase added nothing to it.
        foreach (var (id, key, total) in packs)
        {
            purchaser.BuyConsumable(id);
            Assert.Equal(total, PlayerPrefs.GetInt(key));
        }
    }

    /// <summary>
    /// Builds a root Image with numbered children, each holding its own Image and a child named
    /// Marker, which the promotion tests reach as Child(x, i) and Child(x, i, 0).
    /// </summary>
    static GameObject Promotion(string name, int children)
    {
        var promotion = new GameObject(name);
        promotion.AddComponent<Image>();
        for (int i = 0; i < children; i++)
        {
            var child = new GameObject(i.ToString());
            child.transform.parent = promotion.transform;
            child.AddComponent<Image>();
            new GameObject("Marker").transform.parent = child.transform;
        }
        return promotion;
    }

    /// <summary>
    /// The tests tell buttons apart only by name and parent; a null parent leaves the button at the
    /// scene root.
    /// </summary>
    static Button ButtonNamed(string name, GameObject parent = null)
    {
        var button = new GameObject(name).AddComponent<Button>();
        button.transform.parent = parent?.transform;
        return button;
    }

    [Fact]
    public void BannerPromotionCyclesBannersAndOpensTheShownOne()
    {
        Load(0);
        var banner = Promotion("Banner", 6);
        var promotion = banner.AddComponent<BannerPromotion>();
        Engine.Run(0.3f);
        // After 0.3 seconds the sixth child's horizontal scale has moved off 1, so an animation is
        // already running.
        Assert.NotEqual(1f, Child(banner, 5).transform.localScale.x);
        Engine.Run(4.8f);
        Assert.Equal("Ad2", banner.GetComponent<Image>().sprite.name);
        // The expectations fit five banners changing every five seconds: 5.1 s shows Ad2, and 25.1
        // s is past five changes, which wraps back to Ad1.
        Engine.Run(20f);
        Assert.Equal("Ad1", banner.GetComponent<Image>().sprite.name);
        // Only the first of the five markers is active, matching Ad1.
        Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(0, 5).Select(i => Child(banner, i, 0).activeSelf));

        // Stepping left from Ad1 wraps to Ad5, and the fifth marker becomes the active one.
        promotion.OnButtonClick(ButtonNamed("LeftArrow"));
        Assert.Equal("Ad5", banner.GetComponent<Image>().sprite.name);
        Assert.True(Child(banner, 4, 0).activeSelf);
        // Two steps right from Ad5 wrap through Ad1 to Ad2.
        promotion.OnButtonClick(ButtonNamed("RightArrow"));
        promotion.OnButtonClick(ButtonNamed("RightArrow"));
        Assert.Equal("Ad2", banner.GetComponent<Image>().sprite.name);
        // TryNow is parented under the banner, unlike the arrow buttons.
        promotion.OnButtonClick(ButtonNamed("TryNow", banner));
        Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/details?id=com.example.usarmy.commando"));
    }

    [Fact]
    public void IconPromotionShowsFiveDifferentIconsRenewedAndOpensTheClickedOne()
    {
        Load(0);
        var icons = Promotion("Icons", 6);
        icons.AddComponent<IconPromotion>();
        Engine.Step(0.1f);
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int round = 0; round < 20; round++)
        {
            var shown = Enumerable.Range(1, 5).Select(i => Child(icons, i).GetComponent<Image>().sprite).ToArray();
            // The pattern accepts Ad1 to Ad10; s?.name makes a missing sprite fail the match
            // instead of throwing.
            Assert.All(shown, s => Assert.Matches("^Ad([1-9]|10)$", s?.name));
            Assert.Equal(5, shown.Select(s => s.name).Distinct().Count());
            seen.UnionWith(shown.Select(s => s.name));
            // Each 5.1-second wait must replace at least the first icon, and across twenty rounds
            // all ten names have to appear.
            Engine.Run(5.1f);
            Assert.NotSame(shown[0], Child(icons, 1).GetComponent<Image>().sprite);
        }
        Assert.Equal(10, seen.Count);

        // Clicking the third icon must open exactly one store page.
        icons.GetComponent<IconPromotion>().OnButtonClick(Child(icons, 3).AddComponent<Button>());
        Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/details?id=com.example."));
    }

    [Fact]
    public void FullScreenPromotionDownloadsOrWaits()
    {
        Load(0);
        var screen = new GameObject("FullScreen");
        var promotion = screen.AddComponent<FullScreenPromotion>();
        promotion.OnButtonClick(ButtonNamed("TryLater"));
        Assert.False(screen.activeSelf);
        Assert.Equal(0, Count("OpenURL"));
        // Reactivated so the second click starts from a visible screen, like the first.
        screen.SetActive(true);
        promotion.OnButtonClick(ButtonNamed("DownloadNow"));
        Assert.False(screen.activeSelf);
        Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void BackKeyShowsStartAppsAdElseQuits()
    {
        Load(0);
        new GameObject("BackPlugin").AddComponent<StartAppBackPlugin>();
        Engine.Step(0.1f);
        // The first release shows an ad without quitting; only the second release requests
        // quitting.
        Engine.ReleaseKey(KeyCode.Escape);
        Engine.Step(0.1f);
        Assert.Equal(1, Count("StartApp showAd"));
        Assert.False(Engine.QuitRequested);
        Engine.ReleaseKey(KeyCode.Escape);
        Engine.Step(0.1f);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SoundsPlayTheirClipsTheTypewriterAtHalfVolume()
    {
        Load(0);
        var sound = SoundManager.instance;
        var effects = sound.soundManagerAudioSource;
        // Each row pairs a play method with its expected clip, audio source and volume. Typewriter
        // plays are interleaved so that every other sound is checked right after a half-volume
        // play, which shows the volume goes back to 1. The general button sound uses its own
        // source.
        var plays = new (System.Action play, AudioClip clip, AudioSource source, float volume)[]
        {
            (sound.playGenralButtonSound, sound.generalButtonClip, sound.generalButtonAudioSource, 1f),
            (sound.playTypeWriter, sound.typewriter, effects, 0.5f),
            (sound.playHumanHitButtonSound, sound.humanHit, effects, 1f),
            (sound.playTypeWriter, sound.typewriter, effects, 0.5f),
            (sound.playHumenDeath, sound.humanDeath, effects, 1f),
            (sound.playPickup, sound.pickup, effects, 1f),
            (sound.playTypeWriter, sound.typewriter, effects, 0.5f),
            (sound.playLevelSuccess, sound.success, effects, 1f),
            (sound.playTypeWriter, sound.typewriter, effects, 0.5f),
            (sound.playLevelFail, sound.fail, effects, 1f)
        };
        foreach (var (play, clip, source, volume) in plays)
        {
            play();
            Assert.Same(clip, source.clip);
            Assert.Equal(volume, source.volume);
        }
    }
}
