using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps singletons: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started from the host in a save folder of the test's own, with its log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter log = new StringWriter();
    readonly TextWriter oldError = Console.Error;
    protected GameHost host;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", saveDir);
        Console.SetError(log);
    }

    protected string Log => log.ToString();

    /// <summary>
    /// Starts the game as a new run of the program: nothing of an earlier run is kept but the save.
    /// </summary>
    protected void Start()
    {
        EngineLoop.Reset();
        UIManager.Reset();
        GlobalEvent.Reset();
        Timer.Reset();
        AnimSystem.Reset();
        ApplicationManager.s_OnApplicationUpdate = null;
        ApplicationManager.s_OnApplicationFocus = null;
        ApplicationManager.s_OnApplicationQuit = null;
        PlayerInfoManager.Instance = null;
        SettingManager.Instance = null;
        MemoriesManager.Instance = null;
        EngineManager.Instance = null;
        CityManager.Instance = null;
        CityRewardManager.Instance = null;
        ManagementManager.Instance = null;
        ReportManager.Instance = null;
        PhyManager.Instance = null;
        chessWindow.isOpen = false;
        AudioAvoidManager.music = null;

        host = new GameHost();
        host.Start();
    }

    /// <summary>
    /// Types the commands; the answers of the last one come back.
    /// </summary>
    protected string Run(params string[] commands)
    {
        string answer = "";
        foreach (var command in commands)
        {
            answer = host.Execute(command);
        }
        return answer;
    }

    /// <summary>
    /// Quits and starts again on the same save.
    /// </summary>
    protected void Restart()
    {
        Run("quit");
        Start();
    }

    public void Dispose()
    {
        Console.SetError(oldError);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", null);
        if (Directory.Exists(saveDir))
        {
            Directory.Delete(saveDir, true);
        }
    }
}
