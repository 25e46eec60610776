using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the player, fed commands as a user types them; the engine is one static world,
/// so tests run one at a time.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string Prefs;
    readonly StringWriter output = new StringWriter();
    readonly Player player;
    bool quit;

    public Game(string prefs = null, int width = 480, int seed = 1, int height = 854)
    {
        Prefs = prefs ?? Path.GetTempFileName();
        World.Out = output;
        UnityEngine.Random.seed = seed;
        player = new Player(Prefs, width, height);
        player.Start();
    }

    // Runs the commands and returns what they printed.
    public string Run(string commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in commands.Split('\n')) player.Command(line);
        return output.ToString().Substring(from);
    }

    public string Frames(int n) { return Run("wait " + (n / 30.0).ToString(System.Globalization.CultureInfo.InvariantCulture)); }

    public string Log { get { return output.ToString(); } }

    // Sets keys ("KEY:int=VALUE") in a prefs file as a user edits it by hand.
    public static void Edit(string prefs, params string[] lines)
    {
        System.Collections.Generic.List<string> all = new System.Collections.Generic.List<string>(File.ReadAllLines(prefs));
        foreach (string line in lines)
        {
            int at = all.FindIndex(l => l.StartsWith(line.Substring(0, line.IndexOf('=') + 1)));
            if (at >= 0) all[at] = line; else all.Add(line);
        }
        File.WriteAllLines(prefs, all);
    }

    // Quits as the player does at the end of its input; no script may have thrown.
    public string Quit()
    {
        int from = output.GetStringBuilder().Length;
        if (!quit) player.Quit();
        quit = true;
        Assert.DoesNotMatch("(^|\n)exception ", output.ToString());
        return output.ToString().Substring(from);
    }

    public static T Get<T>(string name) where T : Component
    {
        foreach (GameObject go in World.Objects)
            if (go.name == name && go.GetComponent<T>() != null) return go.GetComponent<T>();
        return null;
    }

    public static ManageData Data { get { return Get<ManageData>("MapData"); } }

    public static string SpriteOf(string name) { return SpriteOf(Get<exSprite>(name).gameObject); }
    public static string SpriteOf(GameObject go)
    {
        exSprite sp = go.GetComponent<exSprite>();
        return sp.atlas.names[sp.index];
    }

    public void Dispose() { Quit(); }
}
