// Stand-in for the Facebook Audience Network SDK: only what fb_ads_implementation calls. An interstitial
// loads unless NO_FILL names its placement; shown, the player sees it and closes it.
using System;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        readonly string placement_id;
        bool valid;
        public Action InterstitialAdDidClose;

        public InterstitialAd(string placementId)
        {
            placement_id = placementId;
        }

        public void LoadAd()
        {
            valid = no_fill.has_ad(placement_id);
            say(valid ? "loaded" : "no fill");
        }

        public bool IsValid()
        {
            return valid;
        }

        public void Show()
        {
            if (!valid)
            {
                return;
            }
            valid = false;
            say("shown");
            say("closed");
            InterstitialAdDidClose?.Invoke();
        }

        void say(string what)
        {
            Console.WriteLine("Facebook interstitial " + placement_id + " " + what);
        }
    }
}
