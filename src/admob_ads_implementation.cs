/*
 * Loads and shows interstitial and banner ads through the Google Mobile Ads plugin, and hands off
 * to other ad networks when it has nothing ready. It keeps two interstitials, each with its own ad
 * unit and a loaded flag. The flag is set by the load callback and cleared when that ad is shown
 * or closed, and the closing callback requests the next ad. A show call that finds nothing loaded
 * sends "rotate_ads" to its GameObject so the next network in the rotation is tried, and starts a
 * fresh request.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;

public class admob_ads_implementation : MonoBehaviour {
    private BannerView bannerView;
    private InterstitialAd interstitial;
    public static int ad_changer = 0;
    private InterstitialAd in_house_ins;
    public string banner_string;
    public string inst_string1;
    public string inst_mediation;
    /// <summary>
    /// This flag and is_cpm_ins_loaded make the matching request method return early while a loaded
    /// ad waits, so a ready ad is not destroyed and replaced. Each is cleared just before Show and
    /// again when its ad closes.
    /// </summary>
    bool is_house_ins_loaded;
    bool is_cpm_ins_loaded;
    bool is_cpm_banner_loaded;
    /// <summary>
    /// Set only after a banner load fails and cleared four seconds later by make_flag_false, so
    /// show_banner issues no new banner request during that pause.
    /// </summary>
    bool banner_req_once;
    /// <summary>
    /// When false, HandleAdOpened hides each newly loaded banner; hide_banner clears it, and
    /// permit_bannerad sets it again without showing anything.
    /// </summary>
    private bool permit_banner= true;
    string inhouse_ins_status = "asad";
    string banner_status = "nothing";


    void Start()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        RequestInterstitial();
        request_inhouse_ins_admob();
    }

    void OnLevelWasLoaded(int level)
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        RequestInterstitial();
        // The in-house interstitial is requested one second later by name through Invoke, so
        // renaming that method breaks this call without a compile error.
        Invoke("request_inhouse_ins_admob", 1f);
    }

    public void ShowInterstitial()
    {
        if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed")==1)
        {
            return;
        }
        if (interstitial.IsLoaded())
        {
            is_cpm_ins_loaded = false;
            interstitial.Show();
        }
        else
        {
            // SendMessage reaches every component on this GameObject, so the rotation component
            // must sit on the same object; it moves on to the next ad method in its current list.
            gameObject.SendMessage("rotate_ads");
            RequestInterstitial();
        }        
    }


    public void show_admob_house_ins()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }

        if (in_house_ins.IsLoaded())
        {
            is_house_ins_loaded = false;
            in_house_ins.Show();
        }
        else
        {
            request_inhouse_ins_admob();
            gameObject.SendMessage("rotate_ads");
        }
    }

    public void show_banner()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        // Once a banner has loaded, the existing view is shown directly; otherwise a new request
        // is made unless one failed in the last four seconds.
        if (is_cpm_banner_loaded)
        {
            bannerView.Show();
        }
        else if (!banner_req_once)
        {
            RequestBanner();
        }
    }
    public void hide_banner()
    {
        permit_banner = false;
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    public void permit_bannerad()
    {
        permit_banner = true;
    }

    private void RequestBanner()
    {
        string adUnitId = banner_string;        
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // HandleAdOpened is attached to the load event, so it runs on every banner load and hides
        // the banner at once while banners are not permitted.
        bannerView.OnAdLoaded += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        AdRequest request = createAdRequest();
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        if (is_cpm_ins_loaded)
        {
            return;
        }
        inhouse_ins_status = "try..";
        string adUnitId = "unused";
        
        // On every platform except the Windows editor the configured unit id is used; in that
        // editor the placeholder id is sent.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            adUnitId = inst_string1;
        }

        // The previous ad is destroyed before the field is replaced, so the old ad object is
        // released rather than left alive.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosing;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        AdRequest request = createAdRequest();
        interstitial.LoadAd(request);
        inhouse_ins_status = "trying..";
    }

    public void request_inhouse_ins_admob()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        if (is_house_ins_loaded)
        {
            return;
        }
        string adUnitId = "unused";

        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            adUnitId = inst_mediation;
        }

        if (in_house_ins != null)
        {
            in_house_ins.Destroy();
        }
        in_house_ins = new InterstitialAd(adUnitId);
        in_house_ins.OnAdLoaded += Handle_inhouse_InterstitialLoaded;
        in_house_ins.OnAdClosed += Handle_inhouse_InterstitialClosing;
        in_house_ins.OnAdFailedToLoad += HandleInterstitial_inhouse_FailedToLoad;
        AdRequest request = createAdRequest();
        in_house_ins.LoadAd(request);

    }

    public void Handle_inhouse_InterstitialLoaded(object sender, EventArgs args)
    {        
        inhouse_ins_status = "loaded";
        is_house_ins_loaded = true;        
    }

    public void Handle_inhouse_InterstitialClosing(object sender, EventArgs args)
    {
        inhouse_ins_status = "closed";
        is_house_ins_loaded = false;
        // Loading starts again as soon as the previous in-house ad is dismissed, because the
        // loaded flag was cleared just above.
        request_inhouse_ins_admob();
    }

    public void HandleInterstitial_inhouse_FailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {        
        inhouse_ins_status = "faield";
    }

    /// <summary>
    /// Builds the request used for every banner and interstitial load: two test device ids, a
    /// keyword, fixed targeting values, no child-directed treatment and one extra.
    /// </summary>
    private AdRequest createAdRequest()
    {
        inhouse_ins_status = "try5.";
        return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")  // My test device.
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")  // My test device.
            .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }


    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {

        print("HandleAdLoaded event received.");
        banner_status = "loaded";

        // Nothing in this class clears this flag, so after the first successful load show_banner
        // keeps showing the existing view instead of requesting again.
        if (!is_cpm_banner_loaded)
        {
            is_cpm_banner_loaded = true;
        }        
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Only the first failure starts the four-second timer; later failures while the flag is
        // set schedule nothing more.
        if (!banner_req_once)
        {
            banner_req_once = true;
            Invoke("make_flag_false", 4f);
        }
    }

    public void make_flag_false()
    {
        banner_req_once = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        banner_status = "opened";
        if (!permit_banner)
        {
            bannerView.Hide();
        }
    }


    void HandleAdClosing(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion


    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        is_cpm_ins_loaded = true;
        
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        // The flag is cleared first because RequestInterstitial returns early while it is set; the
        // next ad then starts loading at once.
        is_cpm_ins_loaded = false;
        RequestInterstitial();
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion


    /// <summary>
    /// Releases both interstitials when this component is destroyed; the null checks cover the case
    /// where ads were removed and nothing was ever requested.
    /// </summary>
    void OnDestroy()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        if (in_house_ins != null)
        {
            in_house_ins.Destroy();
        }
    }


}
