// Stand-in for the Chartboost ads plug-in (ChartboostSDK). There is no ad network here: caching
// makes an ad ready at once (it stays cached), and showing one writes a line.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        static readonly HashSet<CBLocation> videos = new HashSet<CBLocation>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location)
        {
            interstitials.Add(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            videos.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return interstitials.Contains(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return videos.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("Chartboost showInterstitial " + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Console.WriteLine("Chartboost showRewardedVideo " + location);
            // The reward callback fires at once with an amount of 1, without any video. The real
            // SDK calls it only after a viewer completes a rewarded video.
            didCompleteRewardedVideo?.Invoke(location, 1);
        }

        internal static void Reset()
        {
            interstitials.Clear();
            videos.Clear();
            didCompleteRewardedVideo = null;
        }
    }
}
