using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstStartCreatesANewPlayerInTheDatabaseAndGoesToTheIntro()
    {
        Boot();

        var player = DataController.instance.PlayerDataInstance;
        Assert.False(player.progress.isEndTutorial);
        Assert.Equal(1, Assert.Single(player.info.gunsInfo.lsGunCurrent).id);
        var database = File.ReadAllText(Path.Combine(dataPath, "database.json"));
        Assert.Contains(DataBaseControl.instance.uuid, database);
        Assert.Contains("IntroVideo", Screen());
        Assert.Empty(EngineHost.Errors);
    }
}
