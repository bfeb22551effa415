/*
 * Shows Unity Ads videos and reports whether one can be shown. Every entry point does nothing, or
 * reports false, once ads are removed, either by the static ads_calling flag or by a stored
 * "ads_removed" value of 1. Plain ads use the default placement; when none is ready, the same
 * GameObject is asked to try another network through rotate_ads or rotate_ads_dev. Rewarded ads
 * use the zoneId placement and send ad_the_reward only when playback finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class unity_ads_calling : MonoBehaviour {


    string zoneId = "rewardedVideo";
    private int rewardQty = 250;

    // Use this for initialization
    void Start () {
    }
    public void show_untiy_ad()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
            return;
        
        if(Advertisement.IsReady()==true)
        {
            Advertisement.Show();
          
             // After a plain ad starts, an object tagged double_coins, if present, is told to
             // recheck ad availability.
             if (GameObject.FindGameObjectWithTag("double_coins"))
            GameObject.FindGameObjectWithTag("double_coins").SendMessage("check_again_for_ad_avail");
        }
        else
        {
            gameObject.SendMessage("rotate_ads");
        }
    }
    public void show_untiy_ad_dev()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
            return;
        
        if(Advertisement.IsReady()==true)
        {
            Advertisement.Show();
           
            if (GameObject.FindGameObjectWithTag("double_coins"))
            GameObject.FindGameObjectWithTag("double_coins").SendMessage("check_again_for_ad_avail");
        }
        else
        {
            gameObject.SendMessage("rotate_ads_dev");
        }
    }


    /// <summary>
    /// Callback for show_ad only, so plain ads never pay out. Skipped and failed views give
    /// nothing, and rewardQty appears only in the log text.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
           
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded " + rewardQty + " credits.");
                gameObject.SendMessage("ad_the_reward");
               


                break;

            case ShowResult.Skipped:
                break;

            case ShowResult.Failed:
                break;
        }
    }
    public void show_ad()
    {
        if (ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
            return;
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show(zoneId, options);

    }


    public bool is_ad_available()
    {
        if (ads_calling.ads_removed  || PlayerPrefs.GetInt("ads_removed") == 1)
            return false;

        // Checks the rewarded placement, not the default one that the plain show methods test.
        if (Advertisement.IsReady(zoneId))
            return true;
        return false;
    }
   


}
