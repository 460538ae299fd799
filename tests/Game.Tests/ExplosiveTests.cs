using System.Linq;
using TalveRa.Common;
using UnityEngine;
using Xunit;

/// <summary>Mission 1 played with explosives or defences owned and equipped, against Yolos put where a test needs them.</summary>
public abstract class EquippedMissionTest : GameTest
{
    /// <summary>Mission 1 with the explosive and the defence owned and equipped; the wave's own enemies are held back.</summary>
    protected void StartWith(int explosiveId = 0, int amount = 3, int defenceId = 0)
    {
        var player = ReturningPlayer();
        if (explosiveId > 0)
        {
            player.info.itemsInfo.lsItemCurrent.Add(new ItemData { id = explosiveId, level_damage = 1, amount = amount });
            player.inventory.itemsInventory.lsItem.Add(new ItemData { id = explosiveId, level_damage = 1, amount = amount });
        }
        if (defenceId > 0)
        {
            player.info.defendersInfo.lsDefenceCurrent.Add(new DefenceData { id = defenceId, level_defense = 1 });
            player.inventory.defendersInventory.lsDefence.Add(new DefenceData { id = defenceId, level_defense = 1, purchased = true });
        }
        Seed(player);
        Boot();
        StartMission(1, 0);
        for (int i = 0; i < 100 && ControlMissionManager.instance == null; i++) GameHost.Wait(0.1f);
        ControlMissionManager.instance.isFreeze = true;
        GameHost.Wait(0.1f);
    }

    /// <summary>A Yolo made as the wave makes one, standing at (x, y) inside the game zone.</summary>
    protected static EnemyControl Yolo(float x, float y, float hp = 1000)
    {
        var enemy = ((GameObject)Object.Instantiate(Resources.Load("Enemy/Yolo"))).GetComponent<EnemyControl>();
        enemy.Settup(ConfigManager.configEnemy.GetRecord(1));
        DataMissionManager.instance.AddEnemy(enemy);
        enemy.transform.position = new Vector3(x, y, 0);
        enemy.isEnterGameZone = true;
        enemy.currentHP = enemy.maxHP = hp;
        return enemy;
    }
}

/// <summary>Explosives dragged from their button onto the play area.</summary>
public class ExplosiveTests : EquippedMissionTest
{
    /// <summary>Drags the explosive's button from the top bar onto the point ahead of the enemy, where it walks to.</summary>
    static void ThrowAt(EnemyControl enemy)
    {
        var from = GameHost.Find("DragButtonUseItem(Clone)").transform.position;
        var to = Camera.main.WorldToScreenPoint(enemy.targetBullet.position - new Vector3(0.6f, 0, 0));
        GameHost.Drag("DragButtonUseItem(Clone)", from.x, from.y, to.x, to.y);
    }

    [Theory]
    [InlineData(1, 1, -2.6f, 6, -2.6f, 50, 50)]        // Bomb: one blast in its circle
    [InlineData(2, -2, -1.2f, 9.5f, -2.6f, 40, 40)]    // B5Bomb: the whole screen
    [InlineData(3, 1, -2.6f, 6, -2.6f, 10, 45)]        // BeeHive: the bees sting every 0.5 s
    [InlineData(4, 3, -3.15f, 3, -1.6f, 60, 60)]       // BigTire: rolls along its lane only
    [InlineData(5, 1, -2.6f, 6, -2.6f, 35, 65)]        // FireBottle: blast, then burning
    [InlineData(6, 1, -2.6f, 6, -2.6f, 51, 87)]        // Gas: blast, then burning
    [InlineData(7, 1, -2.6f, 6, -2.6f, 80, 80)]        // Iron: one crush in its circle
    [InlineData(8, 1, -2.6f, 9.5f, -2.6f, 15, 30)]     // Lazer: the beam, then its sweep
    [InlineData(11, 1, -2.6f, 6, -2.6f, 24, 56)]       // Toxic: blast, then poison
    public void ThrownExplosiveHurtsOnlyTheEnemiesItReaches(int id, float x, float y, float farX, float farY, float minLoss, float maxLoss)
    {
        StartWith(id);
        var near = Yolo(x, y);
        var far = Yolo(farX, farY);
        ThrowAt(near);
        GameHost.Wait(4.5f);
        Assert.InRange(1000 - near.currentHP, minLoss, maxLoss);
        Assert.Equal(1000, far.currentHP);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LightShockStunsTheEnemiesInItsCircle()
    {
        StartWith(9);
        var near = (YoloControl)Yolo(1, -2.6f);
        var far = (YoloControl)Yolo(6, -2.6f);
        GameHost.Wait(1);
        ThrowAt(near);
        GameHost.Wait(0.7f);
        float x = near.transform.position.x;
        GameHost.Wait(0.5f);
        Assert.Same(near.lightState, near.CurrentState);
        Assert.Equal(x, near.transform.position.x);
        Assert.Equal(970, near.currentHP);
        Assert.Same(far.moveState, far.CurrentState);
        Assert.Equal(1000, far.currentHP);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ALightShockTakenAgainFromItsPoolStrikesAfterItsDelay()
    {
        StartWith(9, 6);
        var near = Yolo(1, -2.6f);
        for (int i = 0; i < 5; i++)
        {
            ThrowAt(near);
            GameHost.Wait(1.5f);
        }
        float hp = near.currentHP;
        ThrowAt(near);
        GameHost.Wait(0.56f);
        Assert.Equal(hp, near.currentHP);
        GameHost.Wait(0.2f);
        Assert.Equal(hp - 30, near.currentHP);
    }

    [Fact]
    public void TimeFreezeStopsEveryEnemyAndTheSpawningForAWhile()
    {
        StartWith(10);
        var enemies = DataMissionManager.instance.lsEnemy;
        var near = Yolo(1, -2.6f);
        Yolo(6, -1.6f);
        ControlMissionManager.instance.isFreeze = false;
        ThrowAt(near);
        GameHost.Wait(0.6f);
        int count = enemies.Count;
        var at = enemies.Select(e => e.transform.position.x).ToList();
        GameHost.Wait(2.5f);
        Assert.True(ControlMissionManager.instance.isFreeze);
        Assert.Equal(count, enemies.Count);
        Assert.Equal(at, enemies.Select(e => e.transform.position.x));
        GameHost.Wait(1.5f);
        Assert.False(ControlMissionManager.instance.isFreeze);
        Assert.True(enemies.Count > count);
        Assert.All(enemies.Zip(at), p => Assert.True(p.First.transform.position.x < p.Second));
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void AnExplosiveUsedUpToZeroIsStoredSoAndCannotBeThrown(int amount)
    {
        StartWith(1, amount);
        var enemy = Yolo(1, -2.6f);
        if (amount > 0)
        {
            ThrowAt(enemy);
            GameHost.Wait(1.5f);
            Assert.Equal(950, enemy.currentHP);
        }
        Assert.Contains("DragButtonUseItem(Clone)/Amount: 0", Screen());
        Assert.Null(GameHost.Find("DragButtonUseItem(Clone)/Drag"));
        ThrowAt(enemy);
        GameHost.Wait(1.5f);
        Assert.Equal(amount > 0 ? 950 : 1000, enemy.currentHP);
        GameHost.Quit();
        var stored = JsonUtility.FromJson<PlayerData>(ES2.Load<string>("playerlocal"));
        Assert.Equal(0, stored.info.itemsInfo.lsItemCurrent[0].amount);
        Assert.Equal(0, stored.inventory.itemsInventory.lsItem[0].amount);
        Assert.Empty(EngineHost.Errors);
    }
}
