using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the start program's scenes on a PlayerPrefs folder of its own and
/// records everything printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter mConsole = Console.Out;
    protected readonly StringWriter Log = new StringWriter();
    protected readonly string Prefs = Directory.CreateTempSubdirectory("game-test").FullName;

    protected GameTest()
    {
        Console.SetOut(Log);
        Application.persistentDataPath = Prefs;
    }

    /// <summary>Starts (or restarts) the game on PlayerPrefs set so far, which are saved first;
    /// firstPlay false skips the one-time tutorial.</summary>
    protected void Start(int seed = 0, bool firstPlay = false)
    {
        if (!firstPlay) PlayerPrefs.SetInt("StageFirstPlay", 0);
        PlayerPrefs.Save();
        Player.Start(Prefs, seed, 1f / 60f);
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands) Player.Execute(c);
    }

    /// <summary>What was printed since the last call.</summary>
    protected string TakeLog()
    {
        string _text = Log.ToString();
        Log.GetStringBuilder().Clear();
        return _text;
    }

    protected static string Screen() { return Player.Screen_(); }

    public void Dispose()
    {
        Console.SetOut(mConsole);
        Engine.Reset();
        Directory.Delete(Prefs, true);
    }
}
