// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements). There is no ad network here:
// once initialised it is always ready, and showing an ad writes a line.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId = null)
        {
            return initialized;
        }

        public static void Show()
        {
            Console.WriteLine("Advertisement.Show");
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Advertisement.Show " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }

        internal static void Reset()
        {
            initialized = false;
        }
    }
}
