using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new user on empty PlayerPrefs, through the host, as `dotnet run --project example` does.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
        Launch();
    }

    /// <summary>
    /// A (re)launch: everything in memory goes, the PlayerPrefs file stays.
    /// </summary>
    protected void Launch()
    {
        PlayerLoop.Reset();
        foreach (Type t in new[] { typeof(DailyrewardData), typeof(AchievementData) })
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.Start();
    }

    /// <summary>
    /// A returning player (past the first match) relaunches and presses Play: home and the tab bar open.
    /// </summary>
    protected void Home()
    {
        PlayerPrefs.SetInt("isFirst_LaunchGame", 1);
        Launch();
        Run("click FormMenu.OnClickPlay");
    }

    /// <summary>
    /// A returning player opens the cheat panel, types LevelMax, hero tier and gold (0 keeps the saved value) and presses Play.
    /// </summary>
    protected void Home(int levelMax, int tier = 0, int gold = 0)
    {
        PlayerPrefs.SetInt("isFirst_LaunchGame", 1);
        Run("click FormCheat.Open", "type FormCheat.ip_LevelGoku " + levelMax, "type FormCheat.ip_transGoku " + tier,
            "type FormCheat.ip_Coins " + gold, "click FormCheat.OK", "click FormMenu.OnClickPlay", "wait 1");
    }

    /// <summary>
    /// Runs host command lines; returns the output of the last one (null when it prints nothing).
    /// </summary>
    protected string Run(params string[] lines)
    {
        string output = null;
        foreach (string line in lines) output = Host.Run(line);
        return output;
    }

    protected string Show(string path)
    {
        return Host.Run("show " + path);
    }

    /// <summary>
    /// The scene's component of that type (the active one first), as the host's commands find it.
    /// </summary>
    protected static T Get<T>() where T : Component
    {
        var all = PlayerLoop.FindAll<T>();
        return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
    }

    protected static ConfigManager Config => ConfigManager.instance;

    /// <summary>
    /// The text on that child of c.
    /// </summary>
    protected static string Label(Component c, int child = 0)
    {
        return c.transform.GetChild(child).GetComponent<UnityEngine.UI.Text>().text;
    }

    public void Dispose()
    {
        Store.AppStore.SetPaidForTest(false);
        PlayerLoop.Reset();
        File.Delete(prefs);
    }
}
