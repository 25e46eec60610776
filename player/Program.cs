/*
 * Reads option pairs, sends output to the console, and runs a Player on standard input and its
 * commands.
 */
using System;
using UnityEngine;

// The start: dotnet run --project player -- [--prefs FILE] [--screen WxH], commands on standard input.
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "PlayerPrefs.txt";
        int width = 480, height = 854;
        // Options come in pairs, and a trailing unpaired word is ignored. "--screen 320x480" sets
        // 320 by 480. Any unknown option prints the usage and returns 2.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--screen")
            {
                string[] wh = args[i + 1].Split('x');
                width = int.Parse(wh[0]);
                height = int.Parse(wh[1]);
            }
            else { Console.Error.WriteLine("usage: player [--prefs FILE] [--screen WxH]"); return 2; }
        }
        World.Out = Console.Out;
        new Player(prefs, width, height).Run(Console.In);
        return 0;
    }
}
