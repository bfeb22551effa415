/*
 * Gives each test its own temporary folder, which holds the PlayerPrefs file and three more-games
 * pages served by a local more_games_server. HttpClient's default proxy points at that server, and
 * console output is captured so tests can read what the scene printed. The constructor sets the
 * environment variables, writes the pages, starts the server and redirects the console, in that
 * order. Dispose resets the engine and the ads_removed flag, restores the console, stops the
 * server and deletes the folder. These settings are process-wide, so parallel test runs are turned
 * off for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene with saved values, settings and more-games pages of its own.
public abstract class scene_test : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly more_games_server server;

    protected scene_test()
    {
        // Child processes inherit this variable, so the example run by Process.Start writes to the
        // same prefs file that the test later reads.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(folder, "prefs"));
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        for (int game = 1; game <= 3; game++)
        {
            // Each page starts out holding its own game's store link, so page 2 holds the link
            // ending in game2.
            page(game, store_link(game));
        }
        server = new more_games_server(Path.Combine(folder, "pages"));
        // Requests through HttpClient's default proxy go to the local server's url.
        HttpClient.DefaultProxy = new WebProxy(server.url);
        Console.SetOut(output);
    }

    protected static string store_link(int game)
    {
        return "https://play.google.com/store/apps/details?id=com.example.game" + game;
    }

    // Page 1 to 3 of the scene's account on the more-games server.
    protected void page(int number, string text)
    {
        Directory.CreateDirectory(Path.Combine(folder, "pages", "bsg"));
        File.WriteAllText(Path.Combine(folder, "pages", "bsg", "bsg_" + number + ".html"), text);
    }

    protected static void no_fill(string ids)
    {
        // A null ids value removes the variable.
        Environment.SetEnvironmentVariable("NO_FILL", ids);
    }

    protected void start(string no_fill_ids = null)
    {
        no_fill(no_fill_ids);
        example.build_scene();
    }

    protected static void run(string line)
    {
        example.run(line);
    }

    protected static GameObject find(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    // The lines printed since the last call.
    protected string[] said()
    {
        string text = output.ToString();
        // Clearing the buffer after each read means every call returns only lines printed since
        // the previous call; blank lines are dropped.
        output.GetStringBuilder().Clear();
        return text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    public void Dispose()
    {
        Engine.reset();
        Console.SetOut(console);
        server.Dispose();
        ads_calling.ads_removed = false;
        Directory.Delete(folder, true);
    }
}
