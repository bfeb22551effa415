// Stand-in for the Google Mobile Ads (AdMob) plug-in: only what admob_ads_implementation calls. Ads load at
// once (or fail, for an ad unit named in NO_FILL) and print what a player would see.
using System;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Male
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        // What the request asks for changes nothing in the stand-in's answer.
        public class Builder
        {
            public Builder AddTestDevice(string device) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool child_directed) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public abstract class ad_view
    {
        protected readonly string ad_unit_id;
        protected readonly string kind;
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        /// <summary>
        /// This stub never raises OnAdLeavingApplication; the real plug-in raises it when a click
        /// on an ad leaves the app.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected ad_view(string ad_unit_id, string kind)
        {
            this.ad_unit_id = ad_unit_id;
            this.kind = kind;
        }

        /// <summary>
        /// The load events fire before LoadAd returns, decided by NO_FILL alone. The real plug-in
        /// loads over the network and raises them later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = no_fill.has_ad(ad_unit_id);
            say(loaded ? "loaded" : "no fill");
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        protected void closed()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected void say(string what)
        {
            Console.WriteLine("AdMob " + kind + " " + ad_unit_id + " " + what);
        }
    }

    public class BannerView : ad_view
    {
        public BannerView(string ad_unit_id, AdSize size, AdPosition position) : base(ad_unit_id, "banner")
        {
        }

        public void Show()
        {
            say("shown");
        }

        public void Hide()
        {
            say("hidden");
        }
    }

    public class InterstitialAd : ad_view
    {
        public event EventHandler<EventArgs> OnAdOpening;

        public InterstitialAd(string ad_unit_id) : base(ad_unit_id, "interstitial")
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // The player sees the ad and closes it.
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            say("shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            say("closed");
            closed();
        }

        /// <summary>
        /// Destroy only clears the loaded flag here; the real plug-in also releases the native ad.
        /// </summary>
        public void Destroy()
        {
            loaded = false;
        }
    }
}
