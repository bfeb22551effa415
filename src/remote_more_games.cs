/*
 * Fetches a "more games" store link from a web page and stores it in links.more_games_link1, or
 * opens it at once when asked from a banner. A URL prefix is chosen from the account setting, a
 * page number from 1 to 3 is picked at random, and the page text is downloaded in a coroutine.
 * Only text that parses as an absolute http, https, itms-apps or amzn URL is kept. Automatic
 * fetches on start and level load run only on Android; the banner path runs on any platform.
 */
using UnityEngine;
using System.Collections;
using System;

public class remote_more_games : MonoBehaviour {
    public account_is account_name_is;
    
    private string serverUrl = "http://www.moregames.example/1.html";
    private string account_string=string.Empty;

    public enum account_is
    {
        Best_shooting_games,
        fighting_games,
        thumbs_up,
        _2k18,
        velvivel,
        fbfg,
        sniper_3d_games
    }

	void Start () {

	    // Each account value maps to its own prefix; fetch_new_url appends the page number and
	    // ".html".
	    if(account_name_is==account_is.Best_shooting_games)
        {
            account_string = "http://www.moregames.example/bsg/bsg_";
        }
        if (account_name_is == account_is.fighting_games)
        {
            account_string = "http://www.moregames.example/fg/fg_";
        }
        if (account_name_is == account_is.thumbs_up)
        {
            account_string = "http://www.moregames.example/tu/tu_";
        }
        if (account_name_is == account_is._2k18)
        {
            account_string = "http://www.moregames.example/2k18/2k18_";
        }
        if (account_name_is == account_is.velvivel)
        {
            account_string = "http://www.moregames.example/dhg/dhg_";

        }
        if (account_name_is == account_is.fbfg)
        {
            account_string = "http://www.moregames.example/fbfg/fbfg_";
        }

        if (account_name_is == account_is.sniper_3d_games)
        {
            account_string = "http://www.moregames.example/s3dg/s3dg_";
        }

        fetch_new_url();

    }

    /// <summary>
    /// Repeats the account mapping on every scene load, so each new scene starts another fetch on
    /// Android.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (account_name_is == account_is.Best_shooting_games)
        {
            account_string = "http://www.moregames.example/bsg/bsg_";
        }
        if (account_name_is == account_is.fighting_games)
        {
            account_string = "http://www.moregames.example/fg/fg_";
        }
        if (account_name_is == account_is.thumbs_up)
        {
            account_string = "http://www.moregames.example/tu/tu_";
        }
        if (account_name_is == account_is._2k18)
        {
            account_string = "http://www.moregames.example/2k18/2k18_";
        }
        if (account_name_is == account_is.velvivel)
        {
            account_string = "http://www.moregames.example/dhg/dhg_";

        }
        if (account_name_is == account_is.fbfg)
        {
            account_string = "http://www.moregames.example/fbfg/fbfg_";
        }

        if (account_name_is == account_is.sniper_3d_games)
        {
            account_string = "http://www.moregames.example/s3dg/s3dg_";
        }
        fetch_new_url();
    }

    void Update()
    {

    }

    void MoreApps()
    {        
        WWW www = new WWW(serverUrl);        
        StartCoroutine(WaitForRequest(www));
    }

    /// <summary>
    /// Yielding the WWW suspends this coroutine until the download finishes; a failed or non-link
    /// response leaves the previous link unchanged.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        // Wait until download is done
        yield return www;
        // check for errors
        if (www.error == null && is_store_link(www.text))
        {
            links.more_games_link1 = www.text;
        }
    }

    private static bool is_store_link(string text)
    {
        Uri uri;
        if (string.IsNullOrEmpty(text) || !Uri.TryCreate(text.Trim(), UriKind.Absolute, out uri))
        {
            return false;
        }
        string scheme = uri.Scheme;
        return scheme == Uri.UriSchemeHttps || scheme == Uri.UriSchemeHttp || scheme == "itms-apps" || scheme == "amzn";
    }


    void fetch_new_url()
    {


        if (Application.platform == RuntimePlatform.Android)
        {
            // The integer Range excludes its upper bound, so page_number is 1, 2 or 3; with the
            // fighting_games prefix and 2, the request ends in "fg_2.html".
            int page_number = UnityEngine.Random.Range(1, 4);
            serverUrl = account_string + page_number.ToString() + ".html";
            StopCoroutine("WaitForRequest");
            MoreApps();
        }
    }



    void OnDestroy()
    {
        StopCoroutine("WaitForRequest");
    }

    public void call_from_banner()
    {        
        // On iOS a fixed prefix replaces the account choice; on other platforms the same account
        // mapping as Start is used.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {                        
            account_string = "http://www.moregames.example/blaster/battlion_";            
        }
        else
        {
            if (account_name_is == account_is.Best_shooting_games)
            {
                account_string = "http://www.moregames.example/bsg/bsg_";
            }
            if (account_name_is == account_is.fighting_games)
            {
                account_string = "http://www.moregames.example/fg/fg_";
            }
            if (account_name_is == account_is.thumbs_up)
            {
                account_string = "http://www.moregames.example/tu/tu_";
            }
            if (account_name_is == account_is._2k18)
            {
                account_string = "http://www.moregames.example/2k18/2k18_";
            }
            if (account_name_is == account_is.velvivel)
            {
                account_string = "http://www.moregames.example/dhg/dhg_";

            }
            if (account_name_is == account_is.fbfg)
            {
                account_string = "http://www.moregames.example/fbfg/fbfg_";
            }

            if (account_name_is == account_is.sniper_3d_games)
            {
                account_string = "http://www.moregames.example/s3dg/s3dg_";
            }
        }
        

        fetch_new_url_banner();
    }

    void fetch_new_url_banner()
    {
            int page_number = UnityEngine.Random.Range(1, 4);
            serverUrl = account_string + page_number.ToString() + ".html";
            // MoreApps_banner starts this coroutine by name, so stopping it by name cancels a
            // banner fetch still in flight, and only the newest response can open a URL.
            StopCoroutine("WaitForRequest_Banner");
            MoreApps_banner();
    }

    IEnumerator WaitForRequest_Banner(WWW www)
    {
        // Wait until download is done
        yield return www;
        // check for errors
        if (www.error == null && is_store_link(www.text))
        {
            // Opens the downloaded link with the platform's URL handler and also keeps it for
            // later more-games buttons.
            Application.OpenURL(www.text);
            links.more_games_link1 = www.text;
        }
    }


    void MoreApps_banner()
    {
        WWW www = new WWW(serverUrl);        
        StartCoroutine("WaitForRequest_Banner", www);
    }

}
