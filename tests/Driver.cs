using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: the example's scenes, typed commands and frames, with an
/// empty save folder and the shared state back to a first start.
/// </summary>
public static class Driver
{
    private static StringWriter output = new StringWriter();

    static Driver()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        Scenes.Register();
    }

    public static void Reset()
    {
        foreach (string file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
        Common.isPause = Common.isCrash = Common.isGameOver = Common.isControl = Common.isSetting = false;
        Common.gameLevel = 1;
        Common.showADTimes = 0;
        Common.icon = Common.bigIcon = null;
        Time.timeScale = 1;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Input.Hold(null);
        Input.acceleration = Vector3.zero;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        output = new StringWriter();
        Console.SetOut(output);
    }

    /// <summary>A first start on the home page, with that save and after the settings the caller makes.</summary>
    public static void Start(PlayerModel save = null, Action settings = null)
    {
        Reset();
        if (save != null) GameData.Save("Player", save);
        if (settings != null) settings();
        PlayerLoop.Load("HomePage");
    }

    public static string Printed { get { return output.ToString(); } }

    public static PlayerModel Player(int coins = 0, int level = 1, int exp = 0, int best = 0, double score = 0)
    {
        return new PlayerModel { name = "Player", totalCoins = coins, playerLevel = level, playerTotalExp = exp, bestSocre = best, score = score,
            unlockMoto = "1#0#0#0#0#0#0#", unlockScene = "1#0#0#0#0#" };
    }

    /// <summary>Runs the typed lines and returns what they printed.</summary>
    public static string Do(params string[] lines)
    {
        int from = output.ToString().Length;
        foreach (string line in lines) Example.Run(line);
        return output.ToString().Substring(from);
    }

    /// <summary>From the home page into a ride that has started, with or without the traffic.</summary>
    public static MotoControl Ride(bool traffic)
    {
        Do("click Play");
        Get<CarControl>().enabled = traffic;
        Do("wait 2.2");
        return Get<MotoControl>();
    }

    public static bool Active(string name)
    {
        return PlayerLoop.objects.Any(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>The active object of that name, or of "parent/name".</summary>
    public static GameObject Obj(string name)
    {
        return PlayerLoop.objects.First(g => g.activeInHierarchy
            && (g.name == name || g.transform.parent != null && g.transform.parent.gameObject.name + "/" + g.name == name));
    }

    public static string Text(string name)
    {
        return Obj(name).GetComponent<UILabel>().text;
    }

    public static T Get<T>() where T : Component
    {
        return PlayerLoop.objects.Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    public static PlayerModel Save()
    {
        return GameData.GetObj<PlayerModel>("Player");
    }
}
