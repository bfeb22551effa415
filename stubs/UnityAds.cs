// Stand-in for Unity Ads (UnityEngine.Advertisements): only what unity_ads_calling calls. A placement is
// ready unless NO_FILL names it; a video shown plays to its end and prints what a player would see.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        const string default_placement = "video";

        public static bool IsReady()
        {
            return IsReady(default_placement);
        }

        public static bool IsReady(string placementId)
        {
            return no_fill.has_ad(placementId);
        }

        public static void Show()
        {
            Show(default_placement, new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("Unity Ads " + placementId + " " + result.ToString().ToLower());
            options.resultCallback?.Invoke(result);
        }
    }
}
