using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each enemy kind, spawned as ControlMissionManager.CreateNewEnemy does inside the first mission that brings it
/// (so its bullets are pooled), with that mission's own waves held back by the time-freeze flag
/// (ControlMissionManager.isFreeze, as the TimeFreeze item sets it), lives through
/// its own states: walks or flies in, attacks the player, takes hits through EnemyOnDamage or the player's gun, dies.
/// </summary>
public class EnemyTests : GameTest
{
    readonly List<string> seen = new List<string>();
    EnemyControl enemy;

    EnemyControl Spawn(int id)
    {
        Seed(ReturningPlayer(0));
        Boot();
        int mission = ConfigManager.configMission.records.First(m => m.waveData.Any(w =>
            ConfigManager.configWave.GetRecord(w.id).listEnemy.listOfEnemies.Any(x => x.enemyID == id))).id;
        StartMission(mission, 0.1f);
        for (int i = 0; i < 200 && ControlMissionManager.instance == null; i++) GameHost.Wait(0.02f);
        ControlMissionManager.instance.isFreeze = true;
        GameHost.Wait(1f);
        Assert.Empty(DataMissionManager.instance.lsEnemy);
        var config = ConfigManager.configEnemy.GetRecord(id);
        var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Enemy/" + config.name, typeof(GameObject)));
        enemy = go.GetComponent<EnemyControl>();
        enemy.Settup(config);
        DataMissionManager.instance.AddEnemy(enemy);
        ControlMissionManager.instance.numberOfEnemiesInAWave++;
        seen.Add(State(enemy));
        return enemy;
    }

    /// <summary>The name of the enemy's field that holds its current state.</summary>
    static string State(EnemyControl e) => e.GetType().GetFields()
        .FirstOrDefault(f => f.FieldType.IsSubclassOf(typeof(FSMState)) && f.GetValue(e) == e.CurrentState)?.Name;

    /// <summary>Runs frames until the condition holds, noting each state the spawned enemy enters; nothing may be logged as an error.</summary>
    void Until(Func<bool> done, float seconds = 40)
    {
        for (float t = 0; t < seconds && !done(); t += 0.02f)
        {
            GameHost.Wait(0.02f);
            if (enemy != null && seen.Last() != State(enemy)) seen.Add(State(enemy));
        }
        Assert.True(done(), $"states {string.Join(",", seen)}; player {PlayerHealth}");
        Assert.Empty(EngineHost.Errors);
    }

    static void Hit(EnemyControl e, float damage, string part = "Body", bool headshot = false) =>
        e.transform.Find(part).GetComponent<EnemyOnDamage>().ApplyDamage(damage, headshot);

    /// <summary>Hits the body every 0.1 s until the enemy is gone.</summary>
    void Kill(EnemyControl e, float damage) =>
        Until(() => { if (e != null && !e.isDie && Time.frameCount % 5 == 0) Hit(e, damage); return e == null; }, 30);

    static float PlayerHealth => PlayerControl.instance.health;

    static IEnumerable<Transform> Bullets(string name) =>
        GameObject.Find("BulletEnemy").transform.Cast<Transform>().Where(b => b.gameObject.activeSelf && b.name.StartsWith(name));

    [Theory]
    [InlineData(1, "attackState", null)]
    [InlineData(3, "attackState", null)]
    [InlineData(4, "attackState", null)]
    [InlineData(5, "attackState", null)]
    [InlineData(6, "attackState", null)]
    [InlineData(7, "attackState", null)]
    [InlineData(8, "attackState", null)]
    [InlineData(9, "attackState", null)]
    [InlineData(10, "attackState", null)]
    [InlineData(11, "attackState", null)]
    [InlineData(31, "attackState", null)]
    [InlineData(2, "attackState", "bullet_ganker")]
    [InlineData(21, "attack(Distance)?State", "bullet_babyzombie")]
    [InlineData(22, "attackState", "bullet_biggunner")]
    [InlineData(23, "attackState", "bullet_longmouth")]
    [InlineData(24, "attackState", "bullet_tank")]
    public void GroundEnemyWalksInHitsThePlayerFromItsAttackAndDiesUnderTheGun(int id, string attack, string bullet)
    {
        var e = Spawn(id);
        Assert.Equal("moveState", State(e));
        float x0 = e.transform.position.x, health = PlayerHealth;
        string hitIn = null;
        bool shot = bullet == null;
        Until(() =>
        {
            if (hitIn == null && PlayerHealth < health) hitIn = State(e);
            shot |= bullet != null && Bullets(bullet).Any();
            return hitIn != null && shot;
        }, 60);
        Assert.Matches(attack, hitIn);
        Assert.True(e.transform.position.x < Math.Min(x0 - 3, 7));

        int score = IngameUi.instance.scoreInGame;
        Until(() =>
        {
            if (e == null) return true;
            var p = Camera.main.WorldToScreenPoint(e.targetBullet.position);
            if (!e.isDie) GameHost.Press("TapZone", p.x, p.y);
            return false;
        }, 60);
        Assert.Contains("dieState", seen);
        Assert.Empty(DataMissionManager.instance.lsEnemy);
        Assert.True(IngameUi.instance.scoreInGame > score);
    }

    [Fact]
    public void HitsCountFromTheGameZoneOnceIn50msAndHeadshotsMayMultiplyByTheGunsCritRate()
    {
        var e = Spawn(1);
        Hit(e, 5);
        Assert.Equal(e.maxHP, e.currentHP);
        Until(() => e.isEnterGameZone);
        GameHost.Wait(0.1f);
        Hit(e, 5, "Head");
        Hit(e, 5);
        Assert.Equal(e.maxHP - 5, e.currentHP);
        var taken = new List<float>();
        for (int i = 0; i < 12; i++)
        {
            GameHost.Wait(0.1f);
            float hp = e.currentHP;
            Hit(e, 1, "Head", true);
            taken.Add(hp - e.currentHP);
        }
        Assert.Equal(new[] { 1f, 2f }, taken.Distinct().OrderBy(x => x));
        Assert.Equal(1f, e.transform.Find("EnemyCanvas/Bar").GetComponent<CanvasGroup>().alpha);
    }

    [Theory]
    [InlineData(17, "dieState", false)]
    [InlineData(18, "dieState", false)]
    [InlineData(38, "dieState", false)]
    [InlineData(16, "headupdieState", false)]
    [InlineData(19, "dieState", false)]
    [InlineData(20, "dieState", false)]
    [InlineData(17, "dieState", true)]
    [InlineData(16, "dieState", true)]
    [InlineData(19, "dieState", true)]
    public void KamikazeExplodesAtThePlayerWithoutScoreUnlessShotDownFirst(int id, string end, bool shotDown)
    {
        var e = Spawn(id);
        float health = PlayerHealth;
        int score = IngameUi.instance.scoreInGame;
        if (shotDown)
        {
            Until(() => e.isEnterGameZone);
            Kill(e, e.maxHP / 2);
        }
        else Until(() => e == null);
        Assert.Equal(end, seen.Last());
        Assert.Equal(!shotDown, e.isSuicide);
        Assert.Equal(!shotDown, PlayerHealth < health);
        Assert.Equal(shotDown, IngameUi.instance.scoreInGame > score);
        if (id == 16 && !shotDown) Assert.Contains("headupState", seen);
    }

    [Theory]
    [InlineData(26)]
    [InlineData(27)]
    [InlineData(28)]
    [InlineData(29)]
    public void LaserEnemyFiresItsLineAtThePlayer(int id)
    {
        var e = Spawn(id);
        var lines = e.transform.Cast<Transform>().Select(t => t.GetComponent<LineRenderer>()).Where(l => l != null).ToList();
        Assert.NotEmpty(lines);
        Assert.All(lines, l => Assert.False(l.enabled));
        float health = PlayerHealth;
        string litIn = null;
        Until(() =>
        {
            if (litIn == null && lines.Any(l => l.enabled)) litIn = State(e);
            return PlayerHealth < health;
        });
        Assert.Equal("attackState", litIn);
        Kill(e, e.maxHP / 4);
        Assert.Contains("dieState", seen);
    }

    [Theory]
    [InlineData(25, "impactState")]
    [InlineData(27, "damageState")]
    [InlineData(28, "damageState")]
    public void BigEnemyStaggersAtEachFifthOfItsHealthLost(int id, string stagger)
    {
        var e = Spawn(id);
        Until(() => e.isEnterGameZone && State(e) == "moveState");
        Hit(e, e.maxHP * 0.1f);
        GameHost.Wait(0.1f);
        Assert.DoesNotContain(stagger, seen);
        Hit(e, e.maxHP * 0.15f);
        Assert.Equal(stagger, State(e));
        Until(() => State(e) != stagger, 3);
        Kill(e, e.maxHP / 3);
        Assert.Equal("dieState", seen.Last());
    }

    [Theory]
    [InlineData(12)]
    [InlineData(39)]
    public void ShieldedEnemyDropsItsShieldAtHalfHealthAndWalksFaster(int id)
    {
        var e = Spawn(id);
        Until(() => e.isEnterGameZone);
        Assert.Equal("moveShieldState", State(e));
        float speed = Math.Abs(e.speedMove);
        Hit(e, e.maxHP * 0.4f);
        GameHost.Wait(0.1f);
        Assert.Equal("moveShieldState", State(e));
        Hit(e, e.maxHP * 0.2f);
        Assert.Equal("dieShieldState", State(e));
        Until(() => State(e) == "moveState", 3);
        Assert.Equal(speed * 1.5f, Math.Abs(e.speedMove), 3);
        Kill(e, e.maxHP / 4);
        Assert.Equal("dieState", seen.Last());
    }

    [Theory]
    [InlineData(13, 1, 0.6f)]
    [InlineData(14, 1, 0.6f)]
    [InlineData(35, 2, 0f)]
    public void EnemyTurnsIntoAnotherKindThatWalksOnWithItsHealth(int id, int into, float hit)
    {
        var e = Spawn(id);
        int score = IngameUi.instance.scoreInGame;
        if (hit > 0)
        {
            Until(() => e.isEnterGameZone);
            Hit(e, e.maxHP * hit);
        }
        float hp = e.currentHP;
        Until(() => e == null, 80);
        Assert.Equal("changeState", seen.Last());
        var next = Assert.Single(DataMissionManager.instance.lsEnemy);
        Assert.Equal(into, next.config.id);
        Assert.Equal(hp, next.currentHP);
        Assert.Equal(e.transform.position, next.transform.position);
        Assert.Equal("moveState", State(next));
        Assert.Equal(score, IngameUi.instance.scoreInGame);
    }

    [Fact]
    public void BadcarZombieCarriesTwoDancingZombiesAndDropsThemWhenItAttacks()
    {
        var car = Spawn(32);
        var riders = DataMissionManager.instance.lsEnemy.OfType<DancingZombieControl>().ToList();
        Assert.Equal(2, riders.Count);
        Assert.All(riders, r => { Assert.False(r.enabled); Assert.Equal(car.transform, r.transform.parent); });
        Until(() => State(car) == "attackState");
        Until(() => riders.All(r => r.enabled && r.CurrentState != null), 3);
        Assert.All(riders, r => { Assert.Null(r.transform.parent); Assert.InRange(r.transform.position.y, -3.7f, -1f); });
        car.OnFreeze(0.5f);
        GameHost.Wait(1f);
        Assert.All(riders, r => Assert.True(r.enabled, "a rider that left the car is frozen with it"));
        foreach (var r in riders) Kill(r, 20);
        Kill(car, 50);
        Assert.Empty(DataMissionManager.instance.lsEnemy);
    }

    [Theory]
    [InlineData(29)]
    [InlineData(30)]
    [InlineData(33)]
    public void FlyerHoversAboveTheLanesAndAttacksThePlayer(int id)
    {
        var e = Spawn(id);
        Assert.True(e.isFly);
        float health = PlayerHealth, low = 10, high = -10;
        Until(() =>
        {
            low = Math.Min(low, e.transform.position.y);
            high = Math.Max(high, e.transform.position.y);
            return PlayerHealth < health && e.transform.position.x < 6;
        });
        Assert.True(low > -2.5f && high - low > 0.5f, $"hovered between {low} and {high}");
        Kill(e, e.maxHP / 4);
        Assert.Equal("dieState", seen.Last());
    }

    [Fact]
    public void JumperShootsTwinShotsInTheAirAndFallsToItsLaneWhenHit()
    {
        var e = Spawn(34);
        Until(() => Bullets("bullet_jumper").Count() >= 2);
        Assert.Equal("attackFlyState", State(e));
        Until(() => e.isEnterGameZone && State(e) == "moveState");
        float air = e.transform.position.y, lane = ScenceConfig.instance.posInitMonster.position.y + ((JumperControl)e).posYBegin;
        Hit(e, 1);
        Until(() => State(e) == "idleState", 5);
        Assert.False(e.isFly);
        Assert.True(air > lane + 1.9f);
        Assert.Equal(lane, e.transform.position.y, 2);
        Kill(e, e.maxHP / 4);
    }

    [Theory]
    [InlineData(36, "downState", "idleState", "moveState", "bullet_hider")]
    [InlineData(37, "idleState", "attackState", "idleState", "bullet_drainer")]
    public void HiderPopsOutOfItsSpotToShootAndIsImmuneWhileHidden(int id, string hidden, string open, string hides, string bullet)
    {
        var e = Spawn(id);
        DataPositionHider Spot() => (DataPositionHider)e.GetType().GetField("dataPositionHider").GetValue(e);
        var spot = Spot();
        Assert.True(spot.isHolded);
        Assert.Equal(spot.pos.position, e.transform.position);
        Assert.Equal(hidden, State(e));
        float health = PlayerHealth;
        Until(() => PlayerHealth < health && Bullets(bullet).Any());
        Until(() => State(e) == hidden && e.isEnterGameZone);
        Hit(e, 10);
        Assert.Equal(e.maxHP, e.currentHP);
        Until(() => State(e) == open);
        Assert.True(e.transform.position.y > Spot().pos.position.y + 0.5f);
        Hit(e, 10);
        Assert.Equal(e.maxHP - 10, e.currentHP);
        Assert.Equal(hides, State(e));
        Until(() => { if (State(e) == open) { spot = Spot(); Hit(e, e.maxHP); } return e == null; }, 60);
        Assert.False(spot.isHolded);
    }

    [Fact]
    public void DaddyZombieLeapsFromAfarThenBitesOrSlaps()
    {
        var e = Spawn(15);
        float health = PlayerHealth;
        Until(() => State(e) == "jumpState");
        Assert.InRange(e.targetBullet.position.x - PlayerControl.instance.transform.position.x, 5f, 7f);
        Until(() => PlayerHealth < health);
        Assert.Equal("jumpState", State(e));
        Assert.Equal(PlayerControl.instance.transform.position.x + 3.2f, e.transform.position.x, 2);
        health = PlayerHealth;
        Until(() => PlayerHealth < health);
        Assert.Matches("handState|mouthState", State(e));
    }

    [Fact]
    public void BigBossShootsItsGunAndFiresCanonShellsThatCanBeTappedAway()
    {
        var boss = (BigBossControl)Spawn(40);
        Until(() => boss.isEnterGameZone);
        float health = PlayerHealth;
        boss.GoToState(boss.gunState);
        Until(() => Bullets("bullet_bbgun").Any() && PlayerHealth < health, 5);
        Until(() => State(boss) == "moveState", 5);
        boss.GoToState(boss.canonState);
        Until(() => Bullets("bullet_bbcanon").Count() == 2, 5);
        var shell = Bullets("bullet_bbcanon").First();
        GameHost.Wait(0.2f);
        Assert.False(shell.Find("Explosion").gameObject.activeSelf);
        var p = Camera.main.WorldToScreenPoint(shell.position);
        GameHost.Press("TapZone", p.x, p.y);
        Assert.True(shell.Find("Explosion").gameObject.activeSelf);
        Kill(boss, boss.maxHP / 4);
        Assert.Equal("dieState", seen.Last());
    }
}
