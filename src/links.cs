/*
 * Sets the static store links that other code reads for rating and more-games buttons. They are
 * chosen by the inspector store setting and replaced with itms-apps links built from the iOS ids
 * when running on an iPhone player. Awake fills them before any Start runs, and Start sets them
 * again.
 */
using UnityEngine;

public class links : MonoBehaviour {
    public game_for plate_form;
    private string android_app_link = "https://play.google.com/store/apps/details?id=com.example.shootergame";
    private string android_more_games = "https://play.google.com/store/apps/dev?id=0000000000000000000";
    public string ios_rate_app = "0000000000";
    public string ios_more_app = "0000000000";
    private string amazon_app_link = "amzn://apps/android?p=com.example.gunshipgame";
    private string amazon_more_games = "amzn://apps/android?p=com.example.gunshipgame&showAll=1";

    public static string rate_us_link=string.Empty;
    public static string more_games_link = string.Empty;
    /// <summary>
    /// Unlike the other two links, this one can also be set at runtime by remote_more_games from a
    /// downloaded page.
    /// </summary>
    public static string more_games_link1 = "https://play.google.com/store/apps/dev?id=0000000000000000000";    
    public static string privacy_link = "http://www.gamestudio.example/bestshootinggames/privacy.html";
    public static string fb_link = "https://www.facebook.com/examplegamestudio/";

    void Awake()
    {
        if(plate_form==game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
            more_games_link1 = android_more_games;
            }
        else
        {
            // With the amazon setting, more_games_link1 is not touched and keeps its initial
            // value.
            rate_us_link = amazon_app_link;
            more_games_link = amazon_more_games;
        }
        
        if(Application.platform==RuntimePlatform.IPhonePlayer)
        {
            // The iOS check runs after the store choice, so on an iPhone player it overrides
            // either branch.
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app;
            more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
            more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
        }
    }

	// Use this for initialization
	void Start () {
	    // Repeats Awake, except that outside iOS more_games_link1 is left alone, so a value
	    // already stored by remote_more_games is kept.
	    if(plate_form==game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
        }
        else
        {
            rate_us_link = amazon_app_link;
            more_games_link = amazon_more_games;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app;
            more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
            more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
        }

    }

    public enum game_for
    {
        android,
        amazon
    }
 }
