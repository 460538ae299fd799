using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The guns in mission 1: the player owns the default gun (AK47, id 1) and one other, taps where Yolos stand, and
/// each gun takes the health its rule says. The mission is frozen as the TimeFreeze item does it, so that its own
/// waves wait and the placed Yolos stand still.
/// </summary>
public class GunTests : GameTest
{
    static GunData Gun(int id, int bullets) => new GunData { id = id, level_damage = 1, level_numberOfBullets = 1, totalCurrentBullets = bullets };

    static WeaponBehaviour Current => PlayerControl.instance.weaponController.currentWeapon;

    /// <summary>Mission 1 with the default gun and gun <paramref name="id"/> equipped, that gun in hand unless told.</summary>
    void Play(int id, int bullets = 50, bool inHand = true)
    {
        var player = ReturningPlayer(0);
        if (id != 1)
        {
            player.info.gunsInfo.lsGunCurrent.Add(Gun(id, bullets));
            player.inventory.gunsInventory.lsGun.Add(Gun(id, bullets));
        }
        Seed(player);
        Boot();
        StartMission(1);
        ControlMissionManager.instance.isFreeze = true;
        foreach (var e in DataMissionManager.instance.lsEnemy) e.gameObject.SetActive(false);
        DataMissionManager.instance.lsEnemy.Clear();
        if (id != 1 && inHand) Assert.True(GameHost.Click("ButtonChangeGun(Clone)"));
        GameHost.Wait(1.5f);
    }

    /// <summary>A Yolo spawned as the mission spawns one, standing at x on lane 0 (front, y -3.6) .. 5 (back).</summary>
    static EnemyControl Yolo(float x, int lane)
    {
        var enemy = (Object.Instantiate(Resources.Load("Enemy/Yolo")) as GameObject).GetComponent<EnemyControl>();
        enemy.Settup(ConfigManager.configEnemy.GetRecord(1));
        DataMissionManager.instance.AddEnemy(enemy);
        ControlMissionManager.instance.numberOfEnemiesInAWave++;
        enemy.transform.position = new Vector3(x, -3.6f + 0.5f * lane, 0);
        enemy.SortingOrder(6 - lane);
        enemy.isEnterGameZone = true;
        enemy.OnFreeze(100);
        return enemy;
    }

    static Vector3 Body(EnemyControl enemy) => enemy.transform.position + new Vector3(0, 0.8f, 0);

    static Vector2 ScreenOf(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    static void Tap(Vector3 world)
    {
        var screen = ScreenOf(world);
        Assert.True(GameHost.Press("TapZone", screen.x, screen.y));
    }

    /// <summary>Holds a finger on the play area at the point for the given seconds, then lifts it.</summary>
    static void Hold(Vector3 world, float seconds)
    {
        var tap = GameHost.Find("TapZone").GetComponent<TapHandlerIngame>();
        var e = new PointerEventData { position = ScreenOf(world) };
        tap.OnPointerDown(e);
        GameHost.Wait(seconds);
        tap.OnPointerUp(e);
        GameHost.Wait(0.02f);
    }

    static float Taken(EnemyControl enemy) => enemy.maxHP - enemy.currentHP;

    // Yolos as (x, lane) pairs; the shot goes at the first one's body. Yolo HP 30; damage at level 1: AK47 10,
    // Bumgun 30 (half to each in its circle, knock-back 0.75), Bow 25, Bazooka 60, EQGun 40 (half in the outer ring).
    [Theory]
    [InlineData(1, new float[] { 0, 1, 0.1f, 0, 2.4f, 0 }, new float[] { 0, 10, 0 }, 0)]   // only the front-most in its circle
    [InlineData(2, new float[] { 0, 0, 1.0f, 1, 2.4f, 0 }, new float[] { 15, 15, 0 }, 0.75f)] // all in the circle, thrown back
    [InlineData(3, new float[] { 0, 0, 3.0f, 0, 1.5f, 5 }, new float[] { 25, 25, 0 }, 0)]   // pierces the line, not the lane above
    [InlineData(4, new float[] { 0, 0, 0.3f, 1, 4.0f, 5 }, new float[] { 60, 60, 0 }, 0)]   // the rocket's blast
    [InlineData(5, new float[] { 0, 0, 1.2f, 0, 2.4f, 0 }, new float[] { 40, 20, 0 }, 0)]   // full inside r/3, half in the ring
    public void EachGunTakesTheHealthItsRuleSays(int gun, float[] placed, float[] taken, float knockBack)
    {
        Play(gun);
        Assert.Equal(gun, Current.weaponID);
        var enemies = Enumerable.Range(0, taken.Length).Select(i => Yolo(placed[2 * i], (int)placed[2 * i + 1])).ToArray();
        GameHost.Wait(0.1f);
        var xs = enemies.Select(e => e.transform.position.x).ToArray();
        Tap(Body(enemies[0]));
        GameHost.Wait(3.5f);
        for (int i = 0; i < enemies.Length; i++)
        {
            Assert.Equal(taken[i], Taken(enemies[i]), 2);
            Assert.Equal(taken[i] > 0 ? knockBack : 0, enemies[i].transform.position.x - xs[i], 2);
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AK47HeadshotsTakeTheDamageTimesTheCritRateHalfTheTime()
    {
        Play(1);
        var yolo = Yolo(-2, 0);
        yolo.currentHP = yolo.maxHP = 1000;
        var hits = Enumerable.Range(0, 8).Select(i =>
        {
            var before = yolo.currentHP;
            Tap(yolo.headTrans.position + new Vector3(0, 0.15f, 0));
            GameHost.Wait(0.3f);
            return before - yolo.currentHP;
        }).ToList();
        Assert.All(hits, h => Assert.Contains(h, new[] { 10f, 20f }));
        Assert.Contains(20f, hits);
        Assert.Contains(10f, hits);
        Assert.True(Current.currentAccuracy < Current.accuracy - 5);   // each shot spreads the next one more
    }

    [Fact]
    public void AmmoFallsAtTheFireRateAndTheMagazineReloadsFromTheRest()
    {
        Play(2, 8);
        Hold(new Vector3(3, 0, 0), 4.5f);
        Assert.Equal(0, Current.bulletsInMagazine);
        Assert.Equal(2, Current.totalBullets);
        Assert.All(new[] { DataController.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent, DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun },
            list => Assert.Equal(2, list.Find(g => g.id == 2).totalCurrentBullets));
        Assert.Contains("ButtonChangeGun(Clone)/Bullets: 2", Screen());
        GameHost.Wait(2.5f);
        Assert.Equal(2, Current.bulletsInMagazine);
        Assert.Equal(50, Current.clipBullet.currentBullet.sizeDelta.x);
    }

    [Fact]
    public void ButtonChangeGunSwitchesTheGunAndItsClip()
    {
        Play(3, 5, inHand: false);
        var ak47 = Current;
        Assert.True(GameHost.Click("ButtonChangeGun(Clone)"));
        Assert.Equal(3, Current.weaponID);
        Assert.False(ak47.gameObject.activeInHierarchy);
        Assert.False(ak47.clipBullet.gameObject.activeSelf);
        Assert.True(Current.clipBullet.gameObject.activeSelf);
        Assert.Equal(5 * 30, Current.clipBullet.currentBullet.sizeDelta.x);   // 5 arrows of 8 in the clip
        var screen = Screen();
        Assert.Contains("ButtonChangeGun(Clone)/Bullets: 5", screen);
        Assert.Single(screen.Split('\n'), l => l.Contains("/Bullets:"));   // the default gun shows no count
    }

    [Fact]
    public void AnEmptyGunFallsBackToTheDefaultGun()
    {
        Play(4, 1);
        var bazooka = Current;
        var yolo = Yolo(-1, 0);
        Tap(Body(yolo));
        Assert.Equal(0, bazooka.totalBullets);
        Assert.Equal(1, Current.weaponID);
        Assert.False(bazooka.weaponButton.buttonChange.interactable);
        GameHost.Wait(3.5f);
        var other = Yolo(1.5f, 3);
        Tap(Body(other));
        GameHost.Wait(0.5f);
        Assert.Equal(10, Taken(other));
    }

    [Fact]
    public void TheBowsLastArrowLeavesTheDefaultGunInThePlayersHands()
    {
        Play(3, 1);
        Tap(new Vector3(2, -1, 0));
        GameHost.Wait(0.5f);
        Assert.Equal(1, Current.weaponID);
        Assert.Equal(Current.nameImagegun, PlayerControl.instance.currentGunImage);
    }

    [Fact]
    public void TheEQGunsBarShowsThePartOfTheClipLeftInTheMagazine()
    {
        Play(5, 3);
        Tap(new Vector3(2, -1, 0));
        GameHost.Wait(0.5f);
        Assert.Equal(2, Current.bulletsInMagazine);
        Assert.Equal(-385f * (Current.clipSize - 2) / Current.clipSize, Current.clipBullet.currentBullet.localPosition.x, 2);
    }
}
