using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine with its own data folder, and sees the log lines.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Logs = new List<string>();
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter _console = Console.Out;

    protected EngineTest()
    {
        Console.SetOut(Output);
        Host.Reset();
        Directory.CreateDirectory(DataPath);
        Host.SetDataPath(DataPath);
        Application.logMessageReceived += OnLog;
        Host.SetVersion(BuildConstants.version);
        Scenes.Register();
        Commands.Watch();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        Logs.Add(type + ": " + condition);
    }

    /// <summary>No script of the game threw while the test ran.</summary>
    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Console.SetOut(_console);
        Host.Reset();
        Directory.Delete(DataPath, true);
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }

    /// <summary>Starts the player's scene, as the player does, with its first frame.</summary>
    protected void Play(string scene)
    {
        Host.LoadScene(scene);
        Commands.Execute(string.Empty);
    }

    /// <summary>A level's score, counted for the seconds given and stopped.</summary>
    protected static ScoreManager Run(float seconds, int level = 1)
    {
        var settings = new GameObject("Score").AddComponent<LevelSettings>();
        settings.LevelNumber = level;
        settings.GoldPointsCut = 5;
        settings.SilverPointsCut = 10;
        var score = settings.gameObject.AddComponent<ScoreManager>();
        score.Init(settings);
        score.StartCounting();
        Host.Run(seconds);
        score.Stop();
        return score;
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Commands.Execute(command);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
