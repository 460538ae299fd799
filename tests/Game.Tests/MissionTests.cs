using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    [Fact]
    public void MissionOneIsPlayedToVictoryByTappingTheEnemies()
    {
        Seed(ReturningPlayer(gold: 0));
        Boot();
        StartMission(1);
        Assert.Equal("Ingame_001", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        for (int i = 0; i < 60 && DialogManager.CurrentDialog() == null; i++)
        {
            var enemy = DataMissionManager.instance.lsEnemy.FirstOrDefault(e => e != null && !e.isDie && e.transform.position.x < 8);
            if (enemy != null)
            {
                var screen = Camera.main.WorldToScreenPoint(enemy.targetBullet.position);
                GameHost.Press("TapZone", screen.x, screen.y);
            }
            GameHost.Wait(0.5f);
        }
        Assert.IsType<ResultDialog>(DialogManager.CurrentDialog());
        Assert.Contains("VICTORY", Screen());
        Assert.Equal(3, DataController.instance.PlayerDataInstance.progress.current_missionID);
        Assert.True(DataController.instance.PlayerDataInstance.inventory.gold > 0);
    }
}
