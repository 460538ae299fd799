using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests : GameTest
{
    [Fact]
    public void AWonMissionSpendsEnergyAddsTheGoldAndUnlocksTheNextMission()
    {
        Seed(ReturningPlayer(gold: 0));
        Boot();
        StartMission(1);
        Assert.Equal("Ingame_001", SceneManager.GetActiveScene().name);
        Assert.Equal(4, (int)StartGameManager.instance.left.Energy);

        FightUntilResult();

        Assert.IsType<ResultDialog>(DialogManager.CurrentDialog());
        Assert.Contains("VICTORY", Screen());
        var data = DataController.instance.PlayerDataInstance;
        Assert.Equal(3, data.progress.current_missionID);
        Assert.True(data.inventory.gold > 0);
        Assert.Equal(data.inventory.gold, IngameUi.instance.scoreInGame);
        Assert.Empty(EngineHost.Errors);

        GameHost.Click("NextBtn");
        GameHost.Wait(5f);
        Assert.Equal(2, GameManager.instance.idMission);
        Assert.Contains("Yolo", Screen());
    }

    [Fact]
    public void AMissionInWhichThePlayerDoesNotShootIsLostAndItsReplayWithoutEnergyOpensTheRefill()
    {
        var player = ReturningPlayer(gold: 0);
        player.inventory.energy = 1f;
        Seed(player);
        Boot();
        StartMission(1);
        GameHost.Wait(60f);

        Assert.IsType<ResultDialog>(DialogManager.CurrentDialog());
        Assert.Contains("DEFEAT", Screen());
        Assert.Equal(0f, PlayerControl.instance.health);
        Assert.False(PlayerControl.instance.gameObject.activeSelf);
        Assert.Equal(2, DataController.instance.PlayerDataInstance.progress.current_missionID);
        Assert.Equal(0, DataController.instance.PlayerDataInstance.inventory.gold);

        GameHost.Click("ReplayBtn");
        GameHost.Wait(5f);
        Assert.IsType<RefillDialog>(DialogManager.CurrentDialog());
        Assert.Equal("Ingame_001", SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PauseStopsTheMissionAndResumeGoesOn()
    {
        Seed(ReturningPlayer());
        Boot();
        StartMission(1);
        GameHost.Wait(3f);
        var enemy = DataMissionManager.instance.lsEnemy[0];

        GameHost.Click("PauseBtn");
        Assert.IsType<PausingDialog>(DialogManager.CurrentDialog());
        Assert.Equal(0f, Time.timeScale);
        var x = enemy.transform.position.x;
        GameHost.Wait(2f);
        Assert.Equal(x, enemy.transform.position.x);

        GameHost.Click("ResumeBtn");
        GameHost.Wait(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(DialogManager.CurrentDialog());
        Assert.True(enemy.transform.position.x < x);
    }

    [Theory]
    [InlineData("RestartBtn", "Ingame_001", 3)]
    [InlineData("MapBtn", "BufferData", 4)]
    public void ThePauseDialogRestartsTheMissionOrGoesBackToTheMap(string button, string scene, int energy)
    {
        var player = ReturningPlayer();
        player.progress.current_missionID = 22;
        Seed(player);
        Boot();
        StartMission(1);
        GameHost.Click("PauseBtn");
        GameHost.Click(button);
        GameHost.Wait(5f);

        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(energy, (int)StartGameManager.instance.left.Energy);
        if (button == "MapBtn") Assert.IsType<MapView>(ViewManager.instance.currentView);
        else Assert.NotEmpty(DataMissionManager.instance.lsEnemy);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AKilledEnemysGoldIsCollectedByATapOrAfterFiveSeconds()
    {
        Seed(ReturningPlayer(gold: 0));
        Boot();
        StartMission(1);
        GoldItemControl drop = null;
        for (int i = 0; i < 3 && drop == null; i++)
        {
            GameHost.Wait(4f);
            var enemy = DataMissionManager.instance.lsEnemy.First(e => !e.isDie);
            enemy.isEnterGameZone = true;
            enemy.GetComponentInChildren<EnemyOnDamage>().ApplyDamage(1000);
            GameHost.Wait(2f);
            drop = EngineHost.FindAll<GoldItemControl>().FirstOrDefault();
        }
        Assert.NotNull(drop);
        Assert.Equal(1, DataMissionManager.instance.numberOfItemDrop);
        var score = IngameUi.instance.scoreInGame;

        var at = Camera.main.WorldToScreenPoint(drop.transform.position);
        GameHost.Press("TapZone", at.x, at.y);
        Assert.True(drop.isCollect);
        GameHost.Wait(1f);
        Assert.Equal(0, DataMissionManager.instance.numberOfItemDrop);
        Assert.Equal(score + ConfigManager.configDefault.goldDropIngameValue, IngameUi.instance.scoreInGame);
    }

    [Fact]
    public void AParachuteBagDropsHealthWhenShot()
    {
        Seed(ReturningPlayer());
        Boot();
        StartMission(1);
        PlayerControl.instance.health = 50;
        var parachute = Object.Instantiate(Resources.Load("InGame/ParachuteItem", typeof(GameObject))) as GameObject;
        parachute.GetComponent<ParachuteControl>().Setup(true);
        GameHost.Wait(1f);

        var bag = parachute.GetComponentInChildren<HealthBagControl>();
        bag.GetComponentInChildren<EnemyOnDamage>().ApplyDamage(10);
        GameHost.Wait(7f);

        Assert.True(parachute == null);
        Assert.Equal(80f, PlayerControl.instance.health);
    }

    [Fact]
    public void AnItemBagShotByAPlayerWithNoExplosivesAndOnlyTheDefaultGunDropsNothing()
    {
        Seed(ReturningPlayer());
        Boot();
        StartMission(1);
        for (int i = 0; i < 8; i++)
        {
            var parachute = Object.Instantiate(Resources.Load("InGame/ParachuteItem", typeof(GameObject))) as GameObject;
            parachute.GetComponent<ParachuteControl>().Setup(false);
            GameHost.Wait(0.1f);
            parachute.GetComponentInChildren<ItemBagControl>().GetComponentInChildren<EnemyOnDamage>().ApplyDamage(10);
        }
        GameHost.Wait(1f);
        Assert.Equal(0, DataMissionManager.instance.numberOfItemDrop);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDailyMissionRunsToVictoryAndSetsTheNextDailyTime()
    {
        Seed(ReturningPlayer(gold: 0));
        Boot();
        GameManager.instance.isDailyMission = true;
        GameManager.instance.LoadScenceIngameByTempID(DataController.instance.PlayerDataInstance.progress.current_missionID);
        GameHost.Wait(4f);
        Assert.NotNull(ControlDailyMission.instance);

        FightUntilResult(600f);

        Assert.Contains("VICTORY", Screen());
        Assert.True(System.DateTime.Parse(DataController.instance.PlayerDataInstance.info.timeActive) > System.DateTime.UtcNow);
        Assert.True(DataController.instance.PlayerDataInstance.inventory.gold > 0);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDroneTakesTheAmmoForTheMissionItsDronesDropItemsAndTheAmmoIsBackAfterIt()
    {
        var player = ReturningPlayer();
        player.info.gunsInfo.lsGunCurrent[0].level_damage = player.inventory.gunsInventory.lsGun[0].level_damage = 10;
        var bumgun = new GunData { id = 2, level_damage = 1, level_numberOfBullets = 1, totalCurrentBullets = 20 };
        player.inventory.gunsInventory.lsGun.Add(bumgun);
        player.info.gunsInfo.lsGunCurrent.Add(new GunData { id = 2, level_damage = 1, level_numberOfBullets = 1, totalCurrentBullets = 20 });
        player.info.itemsInfo.lsItemCurrent.Add(new ItemData { id = 1, level_damage = 1, amount = 2 });
        player.inventory.itemsInventory.lsItem.Add(new ItemData { id = 1, level_damage = 1, amount = 2 });
        Seed(player);
        Boot();
        StartMission(15, 8f);

        var drone = ControlMissionManager.instance.mag;
        Assert.NotNull(drone);
        var gun = PlayerControl.instance.weaponController.lsWeapon.Single(w => w.weaponID == 2);
        Assert.Equal(0, gun.totalBullets);
        Assert.Equal(20, DataController.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[1].totalCurrentBullets);

        for (int i = 0; i < 40 && !drone.listChildMagnet.Any(d => d != null && d.bodyMagnet.activeSelf); i++) GameHost.Wait(0.5f);
        Assert.NotNull(GameHost.Find("DragButtonUseItem(Clone)"));
        var child = drone.listChildMagnet.First(d => d != null && d.bodyMagnet.activeSelf);
        child.GetComponentInChildren<EnemyOnDamage>().ApplyDamage(10);
        GameHost.Wait(7f);
        Assert.True(child == null);
        Assert.Equal(1, DataController.instance.PlayerDataInstance.achievementData.listAchievementProgress.Find(a => a.id == 5)?.currentProgress);
        Assert.Equal(ConfigManager.configWeapon.GetRecord(2).GetClipSizeRecords(), drone.dicGun[2]);

        FightUntilResult(300f);
        Assert.Contains("VICTORY", Screen());
        Assert.True(drone.isEndMission);
        Assert.Equal(20, DataController.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[1].totalCurrentBullets);
        Assert.Empty(EngineHost.Errors);
    }
}
