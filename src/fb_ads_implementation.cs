/*
 * Keeps two Facebook interstitials loaded, one per inspector placement, starting from Start unless
 * ads are removed. Each show method plays its ad if it is valid. Otherwise it sends rotate_ads to
 * the object's other scripts and loads that placement again.
 */
using UnityEngine;
using AudienceNetwork;
using System;

public class fb_ads_implementation : MonoBehaviour {
    public string cpm_placement;
    public string fill_placement;
    private InterstitialAd cpm_ins;
    private InterstitialAd fill_ins;

    void Start()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        load_cpm_ins();
        load_fill_ins();
    }

    public void show_fb_cpm_ins()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        show_or_pass_on(cpm_ins, load_cpm_ins);
    }

    public void show_fb_fill_ins()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        show_or_pass_on(fill_ins, load_fill_ins);
    }

    /// <summary>
    /// Takes the ad and its loader, not the field, so that both placements share one show-or-rotate
    /// step. The rotate message goes out before the reload starts.
    /// </summary>
    void show_or_pass_on(InterstitialAd ad, Action load_again)
    {
        if (ad.IsValid())
        {
            ad.Show();
        }
        else
        {
            gameObject.SendMessage("rotate_ads");
            load_again();
        }
    }

    void load_cpm_ins()
    {
        cpm_ins = load_ins(cpm_placement, load_cpm_ins);
    }

    void load_fill_ins()
    {
        fill_ins = load_ins(fill_placement, load_fill_ins);
    }

    InterstitialAd load_ins(string placement, Action load_next)
    {
        InterstitialAd ad = new InterstitialAd(placement);
        // Closing the ad calls the same load method again, which builds a fresh ad and replaces
        // the field. Each placement therefore has a new load waiting after every showing.
        ad.InterstitialAdDidClose = load_next;
        ad.LoadAd();
        return ad;
    }
}
