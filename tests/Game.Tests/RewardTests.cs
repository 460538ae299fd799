using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The daily gift, achievements and the in-game enemy details.</summary>
public class RewardTests : GameTest
{
    /// <summary>A returning player who last took the daily gift the given days ago, with that many days in a row.</summary>
    static PlayerData GiftPlayer(int daysAgo, int daysInARow)
    {
        var player = ReturningPlayer(gold: 500);
        var last = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 23, 59, 59, DateTimeKind.Utc);
        player.dateTimeData.lastDateReward = last.AddDays(-daysAgo).ToString();
        player.dateTimeData.numberOfDaysInARow = daysInARow;
        return player;
    }

    /// <summary>Taps a bag and waits for its shake; gives the gift items shown so far.</summary>
    static int TapBag(string bag)
    {
        GameHost.Click(bag);
        GameHost.Wait(1);
        var main = DialogManager.instance.GetComponentInChildren<DailyGiftDialog>().main;
        return Enumerable.Range(0, main.childCount).Count(i => main.GetChild(i).name.StartsWith("Dailygift_"));
    }

    [Fact]
    public void DailyGiftOnANewDaysFirstStartGivesABagThenOneMoreForTheAdAndNotAgainThatDay()
    {
        var player = GiftPlayer(daysAgo: 1, daysInARow: 1);
        player.inventory.itemsInventory.lsItem.Add(new ItemData { id = 1, level_damage = 1 });
        Seed(player);
        Boot();
        Assert.Equal(DialogIndex.DailyGiftDialog, DialogManager.CurrentDialog().dialogID);
        Assert.Contains("DAY 2/5", Screen());
        Restart();
        Assert.Contains("DAY 2/5", Screen());
        Assert.DoesNotContain("WatchAdsBtn", Screen());

        Assert.Equal(1, TapBag("Bag1"));
        var data = DataController.instance.PlayerDataInstance;
        Assert.True(data.inventory.gold > 500 || data.inventory.itemsInventory.lsItem[0].amount == 1);
        Assert.Contains("Left/Gold: " + data.inventory.gold.ToString("N0"), Screen());
        Assert.Equal(1, TapBag("Bag2"));
        GameHost.Click("WatchAdsBtn");
        Assert.Equal(2, TapBag("Bag2"));
        Assert.Equal(2, TapBag("Bag3"));
        Assert.DoesNotContain("WatchAdsBtn", Screen());
        Assert.True(GameHost.Click("ExitBtn"));
        GameHost.Wait(1);
        Assert.Null(DialogManager.CurrentDialog());

        Restart();
        Assert.Equal("InitView", ViewManager.instance.currentView.viewIndex.ToString());
        Assert.Null(DialogManager.CurrentDialog());
        Assert.Equal(2, DataController.instance.PlayerDataInstance.dateTimeData.numberOfDaysInARow);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(1, 4, 5, 3)]
    [InlineData(1, 5, 1, 0)]
    [InlineData(2, 4, 1, 0)]
    public void DaysInARowCountToFiveAndTheFifthAddsThreePotions(int daysAgo, int daysInARow, int day, int potions)
    {
        Seed(GiftPlayer(daysAgo, daysInARow));
        Boot();
        Assert.Contains("DAY " + day + "/5", Screen());
        TapBag("Bag1");
        Assert.Equal(potions, DataController.instance.PlayerDataInstance.inventory.potion);
        Assert.Contains("Left/Potion: " + potions, Screen());
    }

    [Fact]
    public void AchievementEarnedByTheGiftAdShowsOnTheBadgeAndIsClaimedOnceForItsGold()
    {
        var player = GiftPlayer(daysAgo: 1, daysInARow: 1);
        player.achievementData.listAchievementProgress.Add(new AchievementProgress { id = 22, currentProgress = 9 });
        Seed(player);
        Boot();
        TapBag("Bag1");
        GameHost.Click("WatchAdsBtn");
        Assert.Contains("Left/Achievement/Active/Count: 1", Screen());
        GameHost.Click("ExitBtn");
        GameHost.Wait(1);

        GameHost.Click("Left/Achievement");
        GameHost.Wait(1);
        Assert.Contains("AchievementItem(Clone)21/Progress: 10/10", Screen());
        var data = DataController.instance.PlayerDataInstance;
        int gold = data.inventory.gold;
        Assert.True(GameHost.Click("AchievementItem(Clone)21/GetCoinBtn"));
        Assert.False(GameHost.Click("AchievementItem(Clone)21/GetCoinBtn"));
        Assert.Equal(gold + 500, data.inventory.gold);
        Assert.NotNull(GameHost.Find("Left/Achievement/Unactive"));
        Assert.Null(GameHost.Find("Left/Achievement/Active"));

        Restart();
        GameHost.Click("Left/Achievement");
        GameHost.Wait(1);
        Assert.NotNull(GameHost.Find("AchievementItem(Clone)21/Completed"));
        Assert.Null(GameHost.Find("AchievementItem(Clone)21/GetCoinBtn"));
        Assert.Equal(gold + 500, DataController.instance.PlayerDataInstance.inventory.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EnemyDetailsShowTheNewEnemysNameAndDescriptionWhileTheMissionWaits()
    {
        Seed(ReturningPlayer());
        Boot();
        StartMission(1);
        for (int i = 0; i < 20 && GameHost.Find("EnemyDetailBtn") == null; i++) GameHost.Wait(0.5f);
        Assert.True(GameHost.Click("EnemyDetailBtn"));
        GameHost.Wait(0.5f);
        Assert.Equal(DialogIndex.EnemyDetailDialog, DialogManager.CurrentDialog().dialogID);
        var yolo = ConfigManager.configEnemy.GetRecord(1);
        Assert.Contains("Main/Name: " + yolo.name, Screen());
        Assert.Contains("Main/Description: " + yolo.description, Screen());
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(1, DataController.instance.PlayerDataInstance.progress.enemyWatchID.listEnemyWatchID);

        GameHost.Click("EnemyDetailDialog(Clone)001/Main/CloseBtn");
        GameHost.Wait(1);
        Assert.Null(DialogManager.CurrentDialog());
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(EngineHost.Errors);
    }
}
