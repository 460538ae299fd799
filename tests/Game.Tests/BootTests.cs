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

    [Fact]
    public void TheHostSaysACommandWithoutItsObjectIsBadAndGoesOn()
    {
        var output = new StringWriter();
        var console = System.Console.Out;
        System.Console.SetIn(new StringReader("click\nscreen\nquit\n"));
        System.Console.SetOut(output);
        try { Assert.Equal(0, Program.Main(new string[0])); }
        finally { System.Console.SetOut(console); }
        Assert.Contains("bad command: click", output.ToString());
        Assert.Contains("== time", output.ToString());
    }
}
