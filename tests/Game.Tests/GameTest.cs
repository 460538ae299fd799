using System;
using System.IO;
using System.Linq;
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

    /// <summary>A player who has finished the tutorial, with gold, as the database would hold it.</summary>
    protected static PlayerData ReturningPlayer(int gold = 100000)
    {
        var player = new PlayerData();
        player.progress.isEndTutorial = true;
        player.inventory.gold = gold;
        return player;
    }

    /// <summary>Stores the player as this machine's signed-in user before the game starts.</summary>
    protected void Seed(PlayerData player)
    {
        File.WriteAllText(Path.Combine(dataPath, "auth-user"), "test-user");
        File.WriteAllText(Path.Combine(dataPath, "database.json"), "{\"users\":{\"test-user\":" + JsonUtility.ToJson(player) + "}}");
    }

    /// <summary>Starts mission <paramref name="id"/> as the map does and waits until it has begun.</summary>
    protected static void StartMission(int id, float seconds = 4f)
    {
        DataController.instance.PlayerDataInstance.progress.temp_missionID = id + 2;
        GameManager.instance.idMission = id;
        GameManager.instance.isDailyMission = false;
        GameManager.instance.LoadScenceIngameByTempID(id + 1);
        GameHost.Wait(seconds);
    }

    /// <summary>Taps the front-most enemy on screen until a dialog shows (or the time runs out).</summary>
    protected static void FightUntilResult(float maxSeconds = 120f)
    {
        for (float t = 0; t < maxSeconds && DialogManager.CurrentDialog() == null; t += 0.3f)
        {
            var enemy = DataMissionManager.instance.lsEnemy.Where(e => e != null && !e.isDie && e.transform.position.x < 8.5f)
                .OrderBy(e => e.transform.position.x).FirstOrDefault();
            if (enemy != null)
            {
                var at = Camera.main.WorldToScreenPoint(enemy.targetBullet.position);
                GameHost.Press("TapZone", at.x, at.y);
            }
            GameHost.Wait(0.3f);
        }
    }

    public void Dispose()
    {
        EngineHost.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
