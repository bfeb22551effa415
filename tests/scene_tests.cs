/*
 * Checks the example scene's behaviour: consent on the first start, banner slots and link buttons,
 * the more-games link taken from the served pages, and platform-specific store links. Checks also
 * cover the tutorial's panel sequence. One test runs the built example.dll as a separate process,
 * feeding it typed lines. The others build the scene in-process and drive it with run, reading
 * printed lines through said.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class scene_tests : scene_test
{
    /// <summary>
    /// The more-games link expected when no store link is fetched, as on the WindowsEditor platform
    /// or when pages lack a link.
    /// </summary>
    const string default_more_games = "https://play.google.com/store/apps/dev?id=0000000000000000000";

    // The example as the README starts it: its own more-games pages, and typed lines on standard input.
    static string[] run_example(string input)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process process = Process.Start(info))
        {
            process.StandardInput.Write(input);
            // Closing standard input gives the example an end of input, so ReadToEnd can finish
            // once the example has handled every line.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // Only "active:" and "more_games_link1:" lines are kept, so the indexes the tests use
            // count those lines alone.
            return output.Split('\n').Where(line => line.StartsWith("active:") || line.StartsWith("more_games_link1:")).ToArray();
        }
    }

    [Fact]
    public void the_example_asks_for_consent_on_its_first_start_only()
    {
        string[] first = run_example("ads yes_consent 1\n");
        Assert.Contains("consent_dialog", first[0]);
        // The third kept line no longer mentions the consent dialog, because the "ads yes_consent
        // 1" line was handled before it.
        Assert.DoesNotContain("consent_dialog", first[2]);
        Assert.StartsWith("more_games_link1: https://play.google.com/store/apps/details?id=com.example.game", first[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("consent_taken_or_not"));
        // The second run shares the prefs file, so the saved consent skips the dialog even with no
        // input.
        Assert.DoesNotContain("consent_dialog", run_example("")[0]);
    }

    [Fact]
    public void custom_banner_shows_one_banner_and_its_buttons_open_links_and_close_it()
    {
        start();
        GameObject banner = find("banner");
        Assert.Equal("custom_banner", banner.tag);
        // Exactly one of the three banner slots is active.
        Assert.Single(new[] { "banner_1", "banner_2", "banner_3" }, name => find(name).activeSelf);
        for (int game = 1; game <= 3; game++)
        {
            // Rewriting the pages after start means the press below opens store_link(7), which
            // shows the link is fetched again at the press.
            page(game, store_link(7));
        }
        said();
        run("banner more_game_pressed_1");
        run("banner open_link com.example.game");
        Assert.Equal(new[] { "OpenURL " + store_link(7), "OpenURL https://play.google.com/store/apps/details?id=com.example.game" }, said());
        Assert.Equal(store_link(7), links.more_games_link1);
        run("banner close_btn_banner");
        Assert.False(banner.activeSelf);
    }

    [Fact]
    public void remote_more_games_keeps_a_store_link_of_its_account_at_start_and_on_a_level_load()
    {
        start();
        Assert.Contains(links.more_games_link1, new[] { store_link(1), store_link(2), store_link(3) });
        for (int game = 1; game <= 3; game++)
        {
            page(game, store_link(4));
        }
        said();
        run("level 1");
        Assert.Equal(store_link(4), links.more_games_link1);
        // A level load updates the link to game4 without printing anything.
        Assert.Empty(said());
    }

    [Fact]
    public void no_store_link_an_http_error_or_another_platform_leaves_the_link_and_opens_nothing()
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsEditor");
        start();
        Assert.Equal(default_more_games, links.more_games_link1);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        for (int game = 1; game <= 3; game++)
        {
            page(game, "<html>no games today</html>");
        }
        start();
        run("banner more_game_pressed_1");
        // Deleting the pages folder leaves the server with nothing to return for the level load
        // that follows.
        Directory.Delete(Path.Combine(folder, "pages", "bsg"), true);
        run("level 1");
        run("banner more_game_pressed_1");
        Assert.Equal(default_more_games, links.more_games_link1);
        Assert.DoesNotContain(said(), line => line.StartsWith("OpenURL"));
    }

    [Fact]
    public void links_are_set_for_android_for_amazon_and_for_ios()
    {
        start();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.shootergame", links.rate_us_link);
        Assert.Equal(default_more_games, links.more_games_link);
        // The test switches the component to amazon and reruns Awake so the Amazon links are set.
        find("ads").GetComponent<links>().plate_form = links.game_for.amazon;
        run("ads Awake");
        Assert.Equal("amzn://apps/android?p=com.example.gunshipgame", links.rate_us_link);
        Assert.Equal("amzn://apps/android?p=com.example.gunshipgame&showAll=1", links.more_games_link);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
        start();
        Assert.Equal("itms-apps://itunes.apple.com/app/id0000000000", links.rate_us_link);
        Assert.Equal("itms-apps://itunes.apple.com/app/id0000000000", links.more_games_link);
        Assert.Equal("itms-apps://itunes.apple.com/app/id0000000000", links.more_games_link1);
    }

    [Fact]
    public void the_tutorial_steps_through_its_panels_on_the_first_start_only()
    {
        start();
        Assert.Equal(new[] { "move_tut_panel" }, active_panels());
        string[] steps = { "Zoom_tut", "zoom_move_tut", "shoot_tut", "complete_tut" };
        string[][] panels = { new[] { "zoom_btn_panel" }, new[] { "zoom_tut_panel" }, new[] { "shoot_tut_panel" }, new string[0] };
        for (int step = 0; step < steps.Length; step++)
        {
            run("tutorial " + steps[step]);
            // After the first step, "tut" reads 2. After complete_tut, the fourth step, it reads
            // 5.
            Assert.Equal(step + 2, PlayerPrefs.GetInt("tut"));
            Assert.Equal(panels[step], active_panels());
        }
        Assert.False(find("tutorial").activeSelf);
        start();
        // Because tutorial progress is saved, a second start shows no panel.
        Assert.Empty(active_panels());
    }

    static string[] active_panels()
    {
        return Engine.objects.Where(o => o.activeSelf && o.name.EndsWith("_panel")).Select(o => o.name).ToArray();
    }
}
