using System;
using Firebase.Database;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The main menu, the map, energy and its refill, the daily mission button, the settings, back and quit.</summary>
public class MenuTests : GameTest
{
    static PlayerData Player(int mission = 8, float energy = 5, int potion = 0)
    {
        var player = ReturningPlayer(gold: 12345);
        player.progress.current_missionID = mission;
        player.inventory.energy = energy;
        player.inventory.potion = potion;
        player.dateTimeData.lastTimeOut = 0;
        return player;
    }

    static InventoryLeft Left => StartGameManager.instance.left;
    static PlayerData Data => DataController.instance.PlayerDataInstance;

    static void Click(string name, float wait = 1f)
    {
        Assert.True(GameHost.Click(name), name + " is not on screen");
        GameHost.Wait(wait);
    }

    static MissionBtnControl Mission(int n) => GameHost.Find("MissionButton(Clone)#" + n).GetComponent<MissionBtnControl>();

    static PlayerData Stored() =>
        JsonUtility.FromJson<PlayerData>(FirebaseDatabase.DefaultInstance.RootReference.Child("users/test-user").GetValue().GetRawJsonValue());

    [Fact]
    public void AReturningPlayerSeesTheMainMenuWithTheStoredGoldAndEnergy()
    {
        Seed(Player(energy: 3, potion: 2));
        Boot();

        Assert.IsType<InitView>(ViewManager.instance.currentView);
        Assert.Contains("Left/Gold: 12,345", Screen());
        Assert.Contains("Left/Potion: 2", Screen());
        Assert.Equal(3f, Left.Energy, 1);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("LoadOldDataBtn", 500, true)]
    [InlineData("BeginAgainBtn", 0, false)]
    public void WhenTheRecordOnlineIsNewerThanTheLocalCopyThePlayerChooses(string button, int gold, bool endTutorial)
    {
        var online = Player();
        online.inventory.gold = 500;
        online.versionData = 2000;
        var local = Player();
        local.inventory.gold = 100;
        local.versionData = 1000;
        Seed(online);
        ES2.Save(JsonUtility.ToJson(local), "playerlocal");
        Boot();
        Assert.IsType<ChooseDataPlayDialog>(DialogManager.CurrentDialog());

        Click(button, 4f);

        Assert.Null(DialogManager.CurrentDialog());
        Assert.Equal(gold, Data.inventory.gold);
        Assert.Equal(endTutorial, Stored().progress.isEndTutorial);
        Assert.Equal(endTutorial ? "BufferData" : "IntroVideo", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EnergyComesBackWithTimeAndARestartKeepsItWithoutAsking()
    {
        var player = Player(energy: 2);
        player.dateTimeData.lastTimeOut = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 600;
        Seed(player);
        Boot();
        Assert.Equal(3f, Left.Energy, 1);

        Left.timeToRefillFull -= TimeSpan.FromSeconds(300);
        GameHost.Wait(0.1f);
        Assert.Equal(3.5f, Left.Energy, 1);

        Restart();
        Assert.Null(DialogManager.CurrentDialog());
        Assert.IsType<InitView>(ViewManager.instance.currentView);
        Assert.Equal(3.5f, Left.Energy, 1);
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksToQuitAndItsButtonsCloseOrQuit()
    {
        Seed(Player());
        Boot();

        GameHost.Key(KeyCode.Escape);
        GameHost.Wait(1f);
        Assert.IsType<QuitDialog>(DialogManager.CurrentDialog());
        Click("CloseBtn");
        Assert.Null(DialogManager.CurrentDialog());

        GameHost.Key(KeyCode.Escape);
        GameHost.Wait(1f);
        Click("QuitBtn");
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void TheMapShowsClearedNextAndLockedMissionsAndPagesEpisodes()
    {
        Seed(Player(mission: 8));
        Boot();
        Click("PlayBtn");
        Assert.IsType<MapView>(ViewManager.instance.currentView);

        var cleared = Mission(6);
        Assert.Equal(6, cleared.currentMission);
        Assert.True(cleared.myButton.interactable);
        Assert.True(cleared.transform.Find("Skull").gameObject.activeSelf);
        var next = Mission(7);
        Assert.True(next.myButton.interactable);
        Assert.True(next.transform.Find("CircleGlow").gameObject.activeSelf);
        Assert.False(next.transform.Find("Skull").gameObject.activeSelf);
        var locked = Mission(8);
        Assert.False(locked.myButton.interactable);
        Assert.True(locked.transform.Find("Lock").gameObject.activeSelf);

        Click("NextEpisodeBtn");
        Assert.Equal(21, Mission(1).currentMission);
        Assert.False(Mission(1).myButton.interactable);
        Click("BackEpisodeBtn");
        Assert.Equal(1, Mission(1).currentMission);
        Assert.Null(GameHost.Find("BackEpisodeBtn"));
    }

    [Fact]
    public void PressingTheNextMissionSpendsOneEnergyWhenItsSceneLoads()
    {
        Seed(Player(mission: 8, energy: 5));
        Boot();
        Click("PlayBtn");

        Click("MissionButton(Clone)#7", 0.5f);
        Assert.IsType<LoadingView>(ViewManager.instance.currentView);
        Assert.Equal(7, GameManager.instance.idMission);
        Assert.Equal(9, Data.progress.temp_missionID);
        Assert.Equal(5f, Left.Energy, 1);

        GameHost.Wait(4f);
        Assert.Equal("Ingame_001", SceneManager.GetActiveScene().name);
        Assert.Equal(4f, Left.Energy, 1);
        Assert.Equal(4f, Stored().inventory.energy, 1);
    }

    [Theory]
    [InlineData("RefillBtn", 1, 5f, 0)]
    [InlineData("WatchAdBtn", 0, 1f, 1)]
    public void WithNoEnergyTheMissionOpensTheRefillWhereAPotionOrAnAdBringsEnergyBack(string button, int potion, float energy, int adsWatched)
    {
        Seed(Player(mission: 8, energy: 0, potion: potion));
        Boot();
        Click("PlayBtn");
        Click("MissionButton(Clone)#7");
        Assert.IsType<RefillDialog>(DialogManager.CurrentDialog());
        Assert.Equal("BufferData", SceneManager.GetActiveScene().name);

        Click(button);

        Assert.Equal(energy, Left.Energy, 1);
        Assert.Equal(0, Data.inventory.potion);
        Assert.Equal(adsWatched, (int)(Data.achievementData.listAchievementProgress.Find(a => a.id == 22)?.currentProgress ?? 0));
    }

    [Fact]
    public void ClosingTheTopDialogBringsBackTheOneBeneathIt()
    {
        Seed(Player());
        Boot();
        Click("Left/Energy");
        Click("Left/BuyGoldBtn");
        Click("Left/BuyPotionBtn");
        Click("BuyNeedleDialog(Clone)001/Main/CloseBtn");
        Assert.Equal(DialogIndex.BuyGoldStoreDialog, DialogManager.CurrentDialog().dialogID);
        Click("BuyGoldDialog(Clone)001/Main/CloseBtn");
        Assert.IsType<RefillDialog>(DialogManager.CurrentDialog());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RefillWithoutAPotionAsksForThePotionStore()
    {
        Seed(Player(energy: 0, potion: 0));
        Boot();
        Click("Left/Energy");
        Click("RefillBtn");

        Assert.Equal(DialogIndex.BuyNeedleStoreDialog, DialogManager.CurrentDialog().dialogID);
    }

    [Theory]
    [InlineData(8, -1, true)]
    [InlineData(5, -1, false)]
    [InlineData(8, 1, false)]
    public void TheDailyMissionOpensFromMissionSixOnceItsTimeHasCome(int mission, int days, bool open)
    {
        var player = Player(mission: mission);
        player.info.timeActive = DateTime.UtcNow.AddDays(days).ToString();
        Seed(player);
        Boot();
        Click("PlayBtn");

        var daily = GameHost.Find("DailyButton(Clone)").GetComponent<DailyBtnControl>();
        Assert.Equal(open, daily.myButton.interactable);
        if (!open) return;
        Click("DailyButton(Clone)", 0.5f);
        Assert.True(GameManager.instance.isDailyMission);
        Assert.IsType<LoadingView>(ViewManager.instance.currentView);
    }

    [Fact]
    public void SettingsChangeAndKeepTheVolumeShowTheIdAndSendMail()
    {
        Seed(Player());
        Boot();
        Click("SettingBtn");
        Assert.IsType<SettingView>(ViewManager.instance.currentView);
        Assert.Contains("Uuid: test-user", Screen());
        Assert.NotNull(GameHost.Find("LinkBtn"));

        Assert.True(GameHost.Set("MusicVolume", "40"));
        Assert.Equal(0.4f, SoundAudioManager.instance.BGSoundVolume, 3);
        int mails = SendEmail.sent.Count;
        Click("EmailBtn");
        Assert.Equal(mails + 1, SendEmail.sent.Count);

        Click("Left/HomeBtn");
        Assert.IsType<InitView>(ViewManager.instance.currentView);
        Restart();
        Assert.Equal(0.4f, Data.setting.musicVolume, 3);
        Assert.Equal(0.4f, SoundAudioManager.instance.BGSoundVolume, 3);
    }

    [Theory]
    [InlineData("PlayBtn")]
    [InlineData("ShopBtn")]
    [InlineData("SettingBtn")]
    public void EscapeGoesBackToTheMainMenu(string button)
    {
        Seed(Player());
        Boot();
        Click(button);
        Assert.IsNotType<InitView>(ViewManager.instance.currentView);

        GameHost.Key(KeyCode.Escape);
        GameHost.Wait(1f);
        Assert.IsType<InitView>(ViewManager.instance.currentView);
    }
}
