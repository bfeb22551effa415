/*
 * Drives a waterfall of interstitial ads across several ad components on the same GameObject, and
 * answers reward video queries. start_ad advances a formation counter through 1 to 3, and
 * assign_formation copies that formation's six method names into selected_formation and sends the
 * first one. Each ad component that cannot show sends "rotate_ads" back, which sends the next name
 * until the list is used up. Reward checks prefer CB_script and fall back to unity_script. A
 * consent dialog is shown until the player accepts it once.
 */
using UnityEngine;

public class ads_calling : MonoBehaviour {
    private static int rotate_number;
    int ads_called ;
    /// <summary>
    /// Each entry is a method name sent by SendMessage, so it must exactly match a method on some
    /// component of this GameObject.
    /// </summary>
    string[] formation_1 = { "show_fb_cpm_ins", "ShowInterstitial", "show_untiy_ad", "show_CB_ins", "show_fb_fill_ins", "show_admob_house_ins" };
    string[] formation_2 = { "show_fb_cpm_ins", "ShowInterstitial", "show_untiy_ad", "show_CB_ins", "show_fb_fill_ins", "show_admob_house_ins" };
    string[] formation_3 = { "show_fb_cpm_ins", "ShowInterstitial", "show_untiy_ad", "show_CB_ins", "show_fb_fill_ins", "show_admob_house_ins" };
    string[] formation_dev = { "show_untiy_ad_dev", "show_CB_ins_dev", "show_untiy_ad_dev", "show_CB_ins_dev", "show_untiy_ad_dev", "show_CB_ins_dev" };
    
    
    InGameGUI ingameGUI_script;
    int total_ads_network = 2;
    int ads_started_with;
    string[] selected_formation;
    int start_ad_formation_counter;
    public static bool ads_removed= false;
    int ad_counter;
    int max_formations = 3;
    string debugging_text = string.Empty;
    chartboost_implementation CB_script;
    unity_ads_calling unity_script;
    public GameObject dialog;
	// Use this for initialization
	void Start () {
        ads_called = 0;
        // Sized from formation_1, and assign_formation copies formation_1.Length entries from
        // every formation, so all formations must be at least this long.
        selected_formation = new string[formation_1.Length];
        CB_script = gameObject.GetComponent < chartboost_implementation>();
        unity_script = gameObject.GetComponent<unity_ads_calling>();

        // Only the key's presence is checked, so any saved value counts as consent already taken.
        if (!PlayerPrefs.HasKey("consent_taken_or_not"))
        {
            dialog.SetActive(true);
        }
 	}

    public void yes_consent(int temp)
    {
        PlayerPrefs.SetInt("consent_taken_or_not",1);
        dialog.SetActive(false);
    }

    void start_ad()
    {
        if (ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        debugging_text = "start has been called";
        start_ad_formation_counter++;
        // Wraps the counter to 1 after it passes max_formations, giving the cycle 1, 2, 3, 1;
        // starting from 0, the first call picks formation 1.
        start_ad_formation_counter = Mathf.Clamp(start_ad_formation_counter, 1, 100);
        if (start_ad_formation_counter > max_formations)
        {
            start_ad_formation_counter = 1;
        }
        assign_formation(start_ad_formation_counter);
    }


    void start_ad_dev()
    {
        if (ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        gameObject.SendMessage(formation_dev[0]);
    }

    public void rotate_ads_dev()
    {
        if (ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        ad_counter++;
        if (ad_counter < formation_dev.Length)
        {
            gameObject.SendMessage(formation_dev[ad_counter]);
        }
        else
        {
            ad_counter = 0;
            debugging_text = "done  "; 
        }
    }

    public void rotate_ads()
    {
        if (ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
        {
            return;
        }
        // Example: after assign_formation sends entry 0, a first failure moves to 1
        // (ShowInterstitial), and so on; when the counter reaches 6, nothing is sent and it resets
        // to 0, ending the chain.
        ad_counter++;
        if (ad_counter < selected_formation.Length)
        {
            debugging_text = "call send successful   " + selected_formation[ad_counter] + "  " + ad_counter.ToString();
            gameObject.SendMessage(selected_formation[ad_counter]);
        }
        else
        {
            ad_counter = 0;
            debugging_text = "done  ";
        }
    }

    public void assign_formation(int id)
    {
        switch (start_ad_formation_counter)
        {
            case 1:
                {
                    for (int i = 0; i < formation_1.Length; i++)
                    {
                        selected_formation[i] = formation_1[i];
                    }
                }
                break;
            case 2:
                {
                    for (int i = 0; i < formation_1.Length; i++)
                    {
                        selected_formation[i] = formation_2[i];
                    }
                }
                break;
            case 3:
                {
                    for (int i = 0; i < formation_1.Length; i++)
                    {
                        selected_formation[i] = formation_3[i];
                    }
                }
                break;
            

        }



        // Resetting ad_counter here restarts the waterfall from the first entry each time a
        // formation is assigned.
        ad_counter = 0;
        gameObject.SendMessage(selected_formation[ad_counter]);
        debugging_text = "call send successful   " + selected_formation[ad_counter];
    }

    public bool is_reward_avail()
    {
        bool is_reward_aval = false;
        // CB_script is asked first and unity_script only when it has nothing; show_reward follows
        // the same order, so it shows what this method reported.
        if(CB_script.is_reward_avail())
        {
            is_reward_aval = true;
        }
        else if(unity_script.is_ad_available())
        {
            is_reward_aval = true;
        }
        else
        {
            is_reward_aval = false;
        }

        return is_reward_aval;
    }

    public void show_reward()
    {
        if (CB_script.is_reward_avail())
        {
            CB_script.show_CB_reward();
        }
        else if (unity_script.is_ad_available())
            {
                 // let unity show the ads
                unity_script.show_ad();
                }
    }

    public void ad_the_reward()
    {
        // Looked up on each reward; if no InGameGUI is in the scene, no coins are given.
        ingameGUI_script = FindObjectOfType(typeof(InGameGUI)) as InGameGUI;
        if(ingameGUI_script!=null)
        {
            ingameGUI_script.reward_video_add_coins();
        }
    }
}
