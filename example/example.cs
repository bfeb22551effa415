// Does Unity's part for the game's scripts: builds the scene, starts the scripts and turns typed lines into
// the clicks and level loads Unity would send, then prints what a player would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// A console host that reads one command per line until the input ends. After each command it
/// prints the scene's state. A command that throws only prints its message, and the loop goes on.
/// </summary>
public static class example
{
    static void Main()
    {
        using (more_games_server server = new more_games_server(Path.Combine(AppContext.BaseDirectory, "more_games")))
        {
            // Every HttpClient built with the default handler, each WWW included, now sends its
            // requests to the local server. The proxy is set before build_scene, so requests made
            // while the scripts start go there too.
            HttpClient.DefaultProxy = new WebProxy(server.url);
            build_scene();
            show();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    run(line);
                }
                catch (Exception e)
                {
                    // For example, "level" with no number fails on words[1], and an unknown object
                    // name fails in First. Both land here.
                    Console.WriteLine("Error: " + e.Message);
                }
                show();
            }
            // The end of input counts as quitting. The active scripts get OnApplicationQuit, then
            // OnDestroy from reset, and the engine is emptied.
            Engine.quit();
        }
    }

    // The scene as a Unity scene holds these scripts, every inspector field set, started from an empty engine.
    public static void build_scene()
    {
        // Resetting first lets this run again without stacking a second scene on the first. The
        // old scene's active scripts get OnDestroy.
        Engine.reset();
        GameObject dialog = new GameObject("consent_dialog");
        // The dialog starts inactive, so tag and type searches skip it and show leaves it out
        // until something activates it.
        dialog.SetActive(false);
        GameObject ads = new GameObject("ads");
        ads.tag = "ads_obj";
        // All the ad scripts sit on this one object. They pass turns to each other through
        // gameObject.SendMessage, which reaches only components of the same object.
        ads.AddComponent<ads_calling>().dialog = dialog;
        admob_ads_implementation admob = ads.AddComponent<admob_ads_implementation>();
        // These ids are the names that NO_FILL can list to make a unit come up empty.
        admob.banner_string = "admob_banner";
        admob.inst_string1 = "admob_cpm";
        admob.inst_mediation = "admob_house";
        ads.AddComponent<unity_ads_calling>();
        ads.AddComponent<chartboost_implementation>();
        fb_ads_implementation fb = ads.AddComponent<fb_ads_implementation>();
        fb.cpm_placement = "fb_cpm";
        fb.fill_placement = "fb_fill";
        ads.AddComponent<remote_more_games>().account_name_is = remote_more_games.account_is.Best_shooting_games;
        ads.AddComponent<links>().plate_form = links.game_for.android;
        new GameObject("gui").AddComponent<InGameGUI>();
        new GameObject("banner").AddComponent<custom_banner>().banners =
            new[] { new GameObject("banner_1"), new GameObject("banner_2"), new GameObject("banner_3") };
        tutorial tut = new GameObject("tutorial").AddComponent<tutorial>();
        tut.move_tut_panel = panel("move_tut_panel");
        tut.zoom_btn_panel = panel("zoom_btn_panel");
        tut.zoom_tut_panel = panel("zoom_tut_panel");
        tut.shoot_tut_panel = panel("shoot_tut_panel");
        // Awake and then Start go to the objects active now, after every field above is set. A
        // script added after this call is never started.
        Engine.start();
    }

    static GameObject panel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    // OBJECT METHOD [ARGUMENT], level N or wait SECONDS.
    public static void run(string line)
    {
        // Runs of spaces count as one separator, so an empty or all-space line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int number;
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "level")
        {
            Engine.load_level(int.Parse(words[1]));
        }
        else if (words[0] == "wait")
        {
            // The invariant culture makes "0.5" parse with a dot on any machine.
            Engine.wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else
        {
            // The first object with that name wins, inactive ones included.
            GameObject target = Engine.objects.First(o => o.name == words[0]);
            if (words.Length == 2)
            {
                target.SendMessage(words[1]);
            }
            else if (int.TryParse(words[2], out number))
            {
                target.SendMessage(words[1], number);
            }
            else
            {
                target.SendMessage(words[1], words[2]);
            }
        }
    }

    static void show()
    {
        Console.WriteLine("active: " + string.Join(" ", Engine.objects.Where(o => o.activeSelf).Select(o => o.name)));
        Console.WriteLine("saved: " + string.Join(" ", PlayerPrefs.load().Select(p => p.Key + "=" + p.Value)));
        Console.WriteLine("rate_us_link: " + links.rate_us_link);
        Console.WriteLine("more_games_link: " + links.more_games_link);
        Console.WriteLine("more_games_link1: " + links.more_games_link1);
    }
}
