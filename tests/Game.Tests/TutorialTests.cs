using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests : GameTest
{
    static Vector3 ScreenOf(Transform t) => Camera.main.WorldToScreenPoint(t.position);

    /// <summary>On the main menu, with the tutorial marked done in the database.</summary>
    void AssertOnTheMainMenu()
    {
        Assert.Equal("BufferData", SceneManager.GetActiveScene().name);
        Assert.IsType<InitView>(ViewManager.instance.currentView);
        Assert.True(DataController.instance.PlayerDataInstance.progress.isEndTutorial);
        Assert.True(TutorialManager.instance == null);
        Assert.Contains("\"isEndTutorial\": true", File.ReadAllText(Path.Combine(dataPath, "database.json")));
    }

    [Fact]
    public void ANewPlayerPlaysTheIntroAndTheTutorialToTheMainMenuAndTheNextStartSkipsThem()
    {
        Boot();
        Assert.Equal("IntroVideo", SceneManager.GetActiveScene().name);
        GameHost.Wait(12f);
        Assert.Equal("Ingame_Tutorial", SceneManager.GetActiveScene().name);
        Assert.Contains("Tap on the targets", Screen());

        foreach (var target in EngineHost.FindAll<ShootingObstacle>().ToList())
        {
            var at = ScreenOf(target.transform);
            GameHost.Press("TapZone", at.x, at.y);
            GameHost.Wait(0.5f);
        }
        GameHost.Wait(1f);
        Assert.Contains("Tap on them to shoot", Screen());
        FightUntilResult();
        Assert.Contains("VICTORY", Screen());

        GameHost.Wait(6f);
        GameHost.Click("NextBtn");
        GameHost.Wait(4f);
        Assert.Equal("Ingame_Tutorial", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameManager.instance.idMission);
        var drag = TutorialManager.instance.dragAndDropControl;
        for (int i = 0; i < 60 && !drag.foreFingerRect.gameObject.activeSelf; i++) GameHost.Wait(0.5f);
        Assert.Contains("Drag the bomb", Screen());
        var buttonAt = GameHost.Find("DragButtonUseItem(Clone)").transform.position;
        var enemyAt = ScreenOf(DataMissionManager.instance.lsEnemy.OrderBy(e => e.transform.position.x).First().transform);
        GameHost.Drag("DragButtonUseItem(Clone)", buttonAt.x, buttonAt.y, enemyAt.x, enemyAt.y);
        GameHost.Wait(1f);
        Assert.False(drag.gameObject.activeSelf);
        FightUntilResult();
        Assert.Contains("VICTORY", Screen());
        Assert.Equal(4, DataController.instance.PlayerDataInstance.progress.current_missionID);

        GameHost.Wait(6f);
        GameHost.Click("ShopBtn");
        GameHost.Wait(4f);
        Assert.Contains("Upgrade your gun", Screen());
        GameHost.Click("WeaponItem(Clone)0/Unlocked/UpgradeBtn");
        GameHost.Wait(1f);
        Assert.Equal(2, DataController.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[0].level_damage);
        GameHost.Click("HomeBtn");
        GameHost.Wait(2f);
        GameHost.Click("InitView(Clone)001/AchievementBtn");
        GameHost.Wait(2f);
        Assert.Contains("Get your reward", Screen());
        GameHost.Click("AchievementItem(Clone)0/GetCoinBtn");
        GameHost.Wait(2f);

        AssertOnTheMainMenu();
        Assert.Null(DialogManager.CurrentDialog());
        Assert.Empty(EngineHost.Errors);
        Restart();
        Assert.IsType<InitView>(ViewManager.instance.currentView);
        Assert.DoesNotContain("IntroVideo", Screen());
    }

    [Fact]
    public void SkippingTheIntroAndThenTheTutorialEndsItOnTheMainMenuForGood()
    {
        Boot();
        Assert.True(GameHost.Click("SkipBtn"));
        GameHost.Wait(6f);
        Assert.Contains("Tap on the targets", Screen());

        Assert.True(GameHost.Click("SkipBtn"));
        GameHost.Wait(4f);

        AssertOnTheMainMenu();
        Restart();
        Assert.IsType<InitView>(ViewManager.instance.currentView);
    }
}
