// Stand-in for the Chartboost SDK: only what chartboost_implementation calls. Caching a location succeeds
// unless NO_FILL names it; a cached ad is used up when shown, and a rewarded video plays to its end.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation GameOver = new CBLocation("GameOver");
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
        static readonly HashSet<CBLocation> rewarded_videos = new HashSet<CBLocation>();
        public static event Action<CBLocation> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location)
        {
            cache(interstitials, location, "interstitial");
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return interstitials.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            show(interstitials, location, "interstitial", "shown");
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            cache(rewarded_videos, location, "rewarded video");
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return rewarded_videos.Contains(location);
        }

        /// <summary>
        /// Here the completion event fires inside this call, not after a viewer watches to the end
        /// as in the real SDK.
        /// </summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (show(rewarded_videos, location, "rewarded video", "finished"))
            {
                didCompleteRewardedVideo?.Invoke(location);
            }
        }

        /// <summary>
        /// Caching ends at once here, decided by NO_FILL alone; the real SDK fetches ads over the
        /// network.
        /// </summary>
        static void cache(HashSet<CBLocation> cached, CBLocation location, string kind)
        {
            cached.Remove(location);
            if (no_fill.has_ad(location.ToString()))
            {
                cached.Add(location);
            }
            Console.WriteLine("Chartboost " + kind + " " + location + (cached.Contains(location) ? " cached" : " no fill"));
        }

        static bool show(HashSet<CBLocation> cached, CBLocation location, string kind, string result)
        {
            bool shown = cached.Remove(location);
            Console.WriteLine("Chartboost " + kind + " " + location + (shown ? " " + result : " not cached"));
            return shown;
        }
    }
}
