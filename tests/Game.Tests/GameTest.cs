using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game from its start in a fresh save folder, through the host's scene building.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath;

    protected GameTest()
    {
        dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Debug.logToConsole = false;
    }

    /// <summary>Starts the game and waits until the boot has settled.</summary>
    protected static void Boot(float seconds = 4f)
    {
        GameHost.Start();
        GameHost.Wait(seconds);
    }

    /// <summary>Quits as the player does and starts the game again on the same save folder.</summary>
    protected static void Restart(float seconds = 4f)
    {
        GameHost.Quit();
        Boot(seconds);
    }

    protected static string Screen() => GameHost.Screen();

    public void Dispose()
    {
        EngineHost.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
