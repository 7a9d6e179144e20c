using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's part for the tests: scenes built by the example's own code, frames, and the log.
/// </summary>
public static class TestHost
{
    public const float Frame = 1f / 60;

    [ModuleInitializer]
    internal static void UseOwnSaves()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid() + ".prefs"));
    }

    /// <summary>
    /// Starts the game as a player does: fresh saves unless kept, scene 0, its first frame.
    /// </summary>
    public static void StartGame(bool keepSaves = false)
    {
        if (!keepSaves)
        {
            PlayerPrefs.DeleteAll();
        }
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame(Frame);
    }

    /// <summary>
    /// Builds a scene of the test's own, wakes it and runs its first frame.
    /// </summary>
    public static void Load(Action build)
    {
        Engine.RegisterScene(99, build);
        Engine.LoadScene(99);
        Engine.Frame(Frame);
    }

    public static void Frames(int count, float seconds = Frame)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(seconds);
        }
    }

    public static T Find<T>(string name, int index = 0) where T : class
    {
        return Engine.Find(name, index).GetComponent<T>();
    }

    /// <summary>
    /// What the action writes to the log.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
