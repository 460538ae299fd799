using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A defence owned and equipped stands at its place in the mission and does its part to the enemies that reach it.</summary>
public class DefenceTests : EquippedMissionTest
{
    static DefenceControl Defence => DataMissionManager.instance.lsDefence.Single();

    [Theory]
    [InlineData(1, 50)]     // Bunker
    [InlineData(5, 100)]    // IronBunker
    public void BunkerAddsHealthAndHoldsTheEnemiesBack(int id, float plus)
    {
        StartWith(defenceId: id);
        Assert.Equal(new Vector3(-2.6f, -2.6f, 0), Defence.transform.position);
        Assert.Equal(100 + plus, PlayerControl.instance.maxHealth);
        Assert.Equal(100 + plus, PlayerControl.instance.health);
        var enemy = Yolo(0, -2.6f);
        GameHost.Wait(4);
        Assert.Equal(2.7f - enemy.render.sortingOrder / 18f, enemy.rangerAttack, 3);
        float line = ScenceConfig.instance.posPlayer.position.x + enemy.rangerAttack; // without a bunker: 2 units off the player
        Assert.InRange(enemy.transform.position.x, line - 0.05f, line);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(2, -1.7f, -2.6f, -1, 6, 3.5f)]      // BarbedFence: every second, the enemies at the fence
    [InlineData(4, 2, -2.6f, 2.3f, 6, 1.5f)]        // SensorBomb: the mine blows under the first enemy, then is gone
    [InlineData(7, -5.3f, -3.3f, 1, 7, 3.5f)]       // AIGun: shoots the first ground enemy in range
    [InlineData(8, -5.3f, -1.6f, 0, 7, 4.5f)]       // AIBazoka: a rocket at the first ground enemy in range
    public void DefenceHurtsTheGroundEnemiesThatReachIt(int id, float atX, float atY, float nearX, float farX, float wait)
    {
        StartWith(defenceId: id);
        var defence = Defence;
        Assert.Equal(new Vector3(atX, atY, 0), defence.transform.position);
        var near = Yolo(nearX, -2.6f);
        var far = Yolo(farX, -2.6f);
        GameHost.Wait(wait);
        float loss = 1000 - near.currentHP;
        Assert.True(loss > 0 && loss % defence.value == 0, "near enemy lost " + loss);
        Assert.Equal(1000, far.currentHP);
        Assert.Equal(id == 4, defence == null);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SuperCatScratchesTheEnemiesThatTheWaveBringsToTheLine()
    {
        StartWith(defenceId: 6);
        var cat = Defence;
        Assert.Equal(new Vector3(-5.3f, -3.3f, 0), cat.transform.position);
        ControlMissionManager.instance.isFreeze = false;
        GameHost.Wait(40);
        Assert.Contains("VICTORY", Screen());
        Assert.False(cat.isDie);
        Assert.Equal(100, PlayerControl.instance.health);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(6)]    // SuperCat
    [InlineData(7)]    // AIGun
    [InlineData(8)]    // AIBazoka
    public void EnemiesHitTheDefenceBeforeThePlayerAndDestroyIt(int id)
    {
        StartWith(defenceId: id);
        var defence = Defence;
        var enemy = Yolo(-3, -2.6f);
        enemy.attackDamage = defence.maxHP;
        GameHost.Wait(0.5f);
        Assert.True(defence.isDie);
        Assert.False(defence.enabled);
        Assert.All(defence.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
        Assert.Equal(100, PlayerControl.instance.health);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SuperGlueSlowsTheGroundEnemiesOnIt()
    {
        StartWith(defenceId: 3);
        var near = Yolo(3, -2.6f);
        var far = Yolo(6, -2.6f);
        GameHost.Wait(0.5f);
        Assert.Equal(new Vector3(0.5f, -2.6f, 0), Defence.transform.position);
        Assert.True(near.slowed);
        Assert.Equal(0.9f * 0.7f, near.speedMove, 3);
        Assert.Equal(0.9f, far.speedMove, 3);
        near.transform.position = new Vector3(3, 0, 0);
        GameHost.Wait(0.1f);
        Assert.False(near.slowed);
        Assert.Equal(0.9f, near.speedMove, 3);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LazerRadarStunsTheFlyingEnemiesOnly()
    {
        StartWith(defenceId: 9);
        var flyer = (YoloControl)Yolo(1, 0.5f);
        flyer.isFly = true;
        var walker = Yolo(1, -2.6f);
        bool stunned = false;
        for (int i = 0; i < 125; i++)
        {
            GameHost.Wait(0.02f);
            stunned |= flyer.CurrentState == flyer.lightState;
        }
        Assert.Equal(new Vector3(-4.5f, 0.5f, 0), Defence.transform.position);
        Assert.True(stunned);
        Assert.Equal(985, flyer.currentHP);
        Assert.Equal(1000, walker.currentHP);
        Assert.Empty(EngineHost.Errors);
    }
}
