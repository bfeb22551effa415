/*
 * Wraps Chartboost for the ad script sharing its object. Unless ads are removed, by the static
 * flag or a saved ads_removed of 1, Start caches an interstitial and a rewarded video. The show
 * methods play a cached ad or pass the turn on by a rotate message. A finished rewarded video
 * comes back to the object as ad_the_reward.
 */
using UnityEngine;
using ChartboostSDK;

public class chartboost_implementation : MonoBehaviour {

    void Start()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        // The handler goes on a static event, so it outlives this script unless OnDestroy takes it
        // off.
        Chartboost.didCompleteRewardedVideo += did_complete_rewarded_video;
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.GameOver);
    }

    public void show_CB_ins()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        show_or_pass_on("rotate_ads");
    }

    public void show_CB_ins_dev()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        show_or_pass_on("rotate_ads_dev");
    }

    void show_or_pass_on(string rotate_message)
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            // With no interstitial ready, the object's other scripts get the rotate message so
            // another network can try, and a new interstitial is requested for the next call.
            gameObject.SendMessage(rotate_message);
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
    }

    public bool is_reward_avail()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return false;
        }
        return Chartboost.hasRewardedVideo(CBLocation.GameOver);
    }

    public void show_CB_reward()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        Chartboost.showRewardedVideo(CBLocation.GameOver);
    }

    void did_complete_rewarded_video(CBLocation location)
    {
        gameObject.SendMessage("ad_the_reward");
    }

    void OnDestroy()
    {
        // Without this, a reset followed by a new scene would leave the old script subscribed
        // beside the new one, and one finished video would send ad_the_reward to both objects.
        Chartboost.didCompleteRewardedVideo -= did_complete_rewarded_video;
    }
}
