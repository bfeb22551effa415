/*
 * Builds the scene and drives it with the same command lines the example host reads. The tests fix
 * the ad scripts' order of networks, their fallbacks on empty units, reward payouts, banner timing
 * and the ads-removed switch. The ids passed to start are the ones the expected lines report as
 * "no fill". Most tests call said once after start, so that later assertions see only what the
 * commands under test print.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ads_tests : scene_test
{
    [Fact]
    public void start_ad_shows_the_first_network_with_an_ad_and_counts_formations_one_to_three()
    {
        start("fb_cpm,admob_cpm");
        said();
        run("ads start_ad");
        // Start had already loaded each unit, so each "no fill" line is a reload of an empty unit.
        // The Unity Ads video is the one ad shown.
        Assert.Equal(new[] { "Unity Ads video finished", "AdMob interstitial admob_cpm no fill", "Facebook interstitial fb_cpm no fill" }, said());
        run("ads start_ad");
        run("ads start_ad");
        run("ads start_ad");
        // The counter is private and is read by reflection. After four calls it reads 1, because
        // the count runs 1 to 3 and the fourth call comes back to 1.
        FieldInfo counter = typeof(ads_calling).GetField("start_ad_formation_counter", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(1, counter.GetValue(find("ads").GetComponent<ads_calling>()));
    }

    [Fact]
    public void start_ad_with_no_fill_anywhere_tries_each_network_loads_it_again_and_ends_quietly()
    {
        start("fb_cpm,admob_cpm,video,Default,fb_fill,admob_house");
        said();
        run("ads start_ad");
        // With every unit empty, only reloads are printed and nothing is shown. No Unity Ads line
        // appears, even though that stub prints on every Show, so the empty video placement is
        // skipped without a Show call.
        Assert.Equal(new[] { "AdMob interstitial admob_house no fill", "Facebook interstitial fb_fill no fill", "Chartboost interstitial Default no fill",
            "AdMob interstitial admob_cpm no fill", "Facebook interstitial fb_cpm no fill" }, said());
    }

    [Fact]
    public void start_ad_dev_passes_from_unity_ads_to_chartboost_through_formation_dev()
    {
        start("video");
        said();
        run("ads start_ad_dev");
        // With the Unity Ads video empty, start_ad_dev goes on to Chartboost's cached
        // interstitial. When Default is empty too, the expected output is three Chartboost
        // re-caches and nothing shown.
        Assert.Equal(new[] { "Chartboost interstitial Default shown" }, said());
        start("video,Default");
        said();
        run("ads start_ad_dev");
        Assert.Equal(Enumerable.Repeat("Chartboost interstitial Default no fill", 3), said());
    }

    [Fact]
    public void show_reward_pays_for_a_chartboost_video_first_then_a_unity_ads_one()
    {
        start();
        ads_calling ads = find("ads").GetComponent<ads_calling>();
        said();
        Assert.True(ads.is_reward_avail());
        run("ads show_reward");
        // The first reward comes through Chartboost's GameOver video and the second through Unity
        // Ads' rewardedVideo, since the stub uses up a cached video when it shows it.
        Assert.Equal(250, PlayerPrefs.GetInt("coins"));
        run("ads show_reward");
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));
        // OrderBy on a bool key is stable. The Chartboost and reward lines keep their printed
        // order, and the Unity Ads line moves to the end wherever it was printed.
        Assert.Equal(new[] { "Chartboost rewarded video GameOver finished", "Video completed. User rewarded 250 credits.", "Unity Ads rewardedVideo finished" },
            said().OrderBy(line => line.StartsWith("Unity")));
    }

    [Fact]
    public void a_rewarded_video_that_cannot_be_shown_pays_nothing()
    {
        start("GameOver,rewardedVideo");
        Assert.False(find("ads").GetComponent<ads_calling>().is_reward_avail());
        said();
        run("ads show_reward");
        run("ads show_ad");
        // Across both calls the only line printed is the failed Unity Ads show, and the coins stay
        // at 0.
        Assert.Equal(new[] { "Unity Ads rewardedVideo failed" }, said());
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void admob_interstitials_load_at_start_after_a_close_and_on_a_level_load()
    {
        start("admob_house");
        Assert.Equal(new[] { "AdMob interstitial admob_cpm loaded", "AdMob interstitial admob_house no fill" }, said().Where(line => line.StartsWith("AdMob")));
        run("ads ShowInterstitial");
        // Closing the shown interstitial loads the same unit again.
        Assert.Equal(new[] { "AdMob interstitial admob_cpm shown", "AdMob interstitial admob_cpm closed", "AdMob interstitial admob_cpm loaded" }, said());
        run("level 1");
        run("wait 0.5");
        Assert.Empty(said());
        run("wait 0.5");
        // A level load schedules the house unit's reload between 0.5 and 1 second later: nothing
        // by the first half second, then the reload by the next.
        Assert.Equal(new[] { "AdMob interstitial admob_house no fill" }, said());
    }

    [Fact]
    public void show_banner_loads_one_banner_and_hide_banner_keeps_it_hidden()
    {
        start();
        said();
        run("ads hide_banner");
        run("ads show_banner");
        run("ads show_banner");
        run("ads hide_banner");
        // The first hide_banner prints nothing, as no banner exists yet. The first show_banner
        // loads the one banner and then hides it after that earlier hide. The second show_banner
        // shows the same banner without loading again.
        Assert.Equal(new[] { "AdMob banner admob_banner loaded", "HandleAdLoaded event received.", "AdMob banner admob_banner hidden",
            "AdMob banner admob_banner shown", "AdMob banner admob_banner hidden" }, said());
    }

    [Fact]
    public void a_failed_banner_waits_four_seconds_before_the_next_request_and_permit_bannerad_lets_it_show()
    {
        start("admob_banner");
        said();
        run("ads hide_banner");
        run("ads show_banner");
        run("ads permit_bannerad");
        // After no_fill(null) the banner unit can load, as the later "loaded" line shows. Yet the
        // show_banner right after sends no request; only the one after wait 4 does.
        no_fill(null);
        run("ads show_banner");
        Assert.Equal(new[] { "AdMob banner admob_banner no fill" }, said());
        run("wait 4");
        run("ads show_banner");
        Assert.Equal(new[] { "AdMob banner admob_banner loaded", "HandleAdLoaded event received." }, said());
    }

    [Fact]
    public void with_ads_removed_no_ad_script_loads_or_shows_anything()
    {
        // Both switches are checked: first the static flag, then a saved value of 1 with the flag
        // off.
        ads_calling.ads_removed = true;
        nothing_loads_or_shows();
        ads_calling.ads_removed = false;
        PlayerPrefs.SetInt("ads_removed", 1);
        nothing_loads_or_shows();
    }

    void nothing_loads_or_shows()
    {
        // said is not cleared after start here, so any load made in Start would also fail the
        // empty check.
        start();
        foreach (string call in new[] { "start_ad", "start_ad_dev", "show_reward", "show_ad", "show_banner", "ShowInterstitial", "show_admob_house_ins",
            "show_untiy_ad", "show_untiy_ad_dev", "show_CB_ins", "show_CB_ins_dev", "show_CB_reward", "show_fb_cpm_ins", "show_fb_fill_ins" })
        {
            // This covers every show entry point of each ad script. A level load and a second of
            // waiting follow, so any reload they would schedule gets its chance to print.
            run("ads " + call);
        }
        run("level 1");
        run("wait 1");
        Assert.Empty(said());
        Assert.False(find("ads").GetComponent<ads_calling>().is_reward_avail());
    }
}
