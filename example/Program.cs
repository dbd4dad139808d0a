using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part, then reads commands from standard input.
/// Options: --prefs FOLDER (PlayerPrefs; default ~/.game-prefs), --seed N (default 0),
/// --step SECONDS (the frame step; default 1/60).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string _prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-prefs");
        int _seed = 0;
        float _step = 1f / 60f;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs": _prefs = args[i + 1]; break;
                case "--seed": _seed = int.Parse(args[i + 1]); break;
                case "--step": _step = float.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                default: Console.Error.WriteLine("usage: example [--prefs FOLDER] [--seed N] [--step SECONDS]"); return 2;
            }
        }
        Player.Start(_prefs, _seed, _step);
        string _line;
        while ((_line = Console.ReadLine()) != null && Player.Execute(_line)) { }
        PlayerPrefs.Save();
        return 0;
    }
}
