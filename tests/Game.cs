using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays through the example host, as a player would: a scene started with the given progress,
/// commands, and the screen that follows.
/// </summary>
static class Game
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");

    public static string Start(string prefs, string scene = "MainScene")
    {
        File.WriteAllText(Prefs, prefs);
        Host.Start(scene, Prefs);
        return Host.Screen();
    }

    public static string Play(string prefs = "HaveCar0=1")
    {
        Start(prefs);
        return Do("click MainInfo.PlayGame");
    }

    public static string Do(string command)
    {
        Host.Execute(command);
        return Host.Screen();
    }

    public static string Saved()
    {
        return File.ReadAllText(Prefs);
    }

    public static GameObject Car()
    {
        return GameObject.FindGameObjectWithTag("Player");
    }
}
