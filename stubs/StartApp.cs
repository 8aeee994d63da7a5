// Stand-in for the StartApp ads plug-in (StartApp.StartAppWrapper). There is no ad network here:
// loadAd marks an ad loaded at once, and showing one writes a line.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public interface AdEventListener
        {
            void onReceiveAd();
            void onFailedToReceiveAd();
        }

        static bool loaded;
        static bool splashShown;

        public static void init()
        {
        }

        public static void showSplash()
        {
            if (!splashShown)
            {
                splashShown = true;
                Console.WriteLine("StartApp showSplash");
            }
        }

        public static void loadAd(AdEventListener listener = null)
        {
            loaded = true;
            listener?.onReceiveAd();
        }

        public static void showAd()
        {
            Console.WriteLine("StartApp showAd");
            loaded = false;
        }

        public static bool onBackPressed(string gameObjectName)
        {
            if (!loaded)
            {
                return false;
            }
            showAd();
            return true;
        }

        internal static void Reset()
        {
            loaded = false;
            splashShown = false;
        }
    }
}
