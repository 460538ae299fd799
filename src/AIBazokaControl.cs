/*
 * Lobs one arcing, pooled bullet at a ground enemy and deals splash damage where it lands.
 * FixedUpdate adds time to delay. When delay reaches timeAttack, it copies the mission's enemy
 * list into lsEnemy_ and takes the first visible, living, non-flying enemy in reach. It then fires
 * the Attack trigger and restarts the AttackBullet coroutine. The coroutine waits 0.4 s, spawns
 * the bullet and tweens a jump to the target. On landing it damages every snapshot enemy within
 * radius + 1. When HP runs out, OnDamage stops attacks and disables the component.
 */
using System.Collections;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class AIBazokaControl : DefenceControl
{
    public AIBazokaDataBiding dataBiding;
    public Transform fireBullet;
    private Vector3 bazokaTrans;
    private Vector3 enemyTrans;
    private Vector3 damageTrans;

    private void Awake()
    {
        dataBiding.Settup();
    }

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        base.Settup(config_, level_);
        render.sortingOrder = 4;
        // HP, attack interval and splash radius are all read at index level, so level must be a
        // valid index into each record list.
        currentHP = maxHP = config.GetHPRecords()[level];
        timeAttack = config.GetAttackSpeedRecords()[level];
        radius = config.GetRadiusRecords()[level];
    }

    public override void SetPosition()
    {
        base.SetPosition();
        transform.position = posUp;
        // Reach checks in FixedUpdate use this cached position, so moving the transform afterwards
        // does not change the reach.
        bazokaTrans = transform.position;
    }

    public override void DamageEnemy(EnemyControl enemy)
    {
        base.DamageEnemy(enemy);
    }

    public override void UpRangerAttack(float ranger)
    {
        base.UpRangerAttack(ranger);
    }

    private void FixedUpdate()
    {
        delay += Time.fixedDeltaTime;

        if (delay >= timeAttack)
        {
            lsEnemy_.Clear();

            lsEnemy_.AddRange(DataMissionManager.instance.lsEnemy);

            foreach (var enemy in lsEnemy_)
            {
                if (enemy.isHiding)
                {
                    continue;
                }

                if (!enemy.isFly && !enemy.isDie)
                {
                    enemyTrans = enemy.targetBullet.position;

                    // Only an upper bound on x is checked. With the turret at x = 0 and rangerAtt
                    // 0.5, any enemy at x ≤ 6 qualifies, including enemies behind the turret.
                    if (bazokaTrans.x + 5.5f + rangerAtt >= enemyTrans.x)
                    {
                        dataBiding.Attack = true;
                        StopCoroutine("AttackBullet");
                        StartCoroutine("AttackBullet", enemy);
                        // delay is reset only when a target is found, so the scan repeats on every
                        // fixed step until one appears.
                        delay = 0;
                        break;
                    }
                }
            }
        }

        // This runs every step, even between shots, and keeps each enemy's rangerAttack at least
        // ranger_.
        UpRangerAttack(ranger_);
    }

    private IEnumerator AttackBullet(EnemyControl enemy)
    {
        yield return new WaitForSeconds(0.4f);

        PlaySound(attackSound);

        var tr = PoolManager.Pools["Bullet_AIBazoka"].Spawn("bullet_aibazoka");

        tr.position = fireBullet.position;

        var distance = enemy.targetBullet.position.x - tr.position.x;

        // Jump height and duration scale with the horizontal gap. A gap of 6 gives a height of 2
        // and a flight time of 0.75 s.
        tr.DOJump(enemy.targetBullet.position, distance / 3, 1, distance / 8).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                tr.GetComponent<BulletExplosive>().OnExplosive();

                // The lambda reads lsEnemy_ when the bullet lands, so it sees the latest snapshot
                // from FixedUpdate, not the one that chose the target.
                foreach (var x in lsEnemy_)
                {
                    damageTrans = x.targetBullet.position;

                    if (Vector3.Distance(tr.position, damageTrans) <= radius + 1)
                    {
                        DamageEnemy(x);
                    }
                }
            }
        );
    }

    public override void OnDamage(float damage)
    {
        base.OnDamage(damage);

        // The !isDie guard makes the death sequence run only once, even if more hits arrive.
        if (currentHP <= 0 && !isDie)
        {
            dataBiding.Die = true;
            StopCoroutine("AttackBullet");
            // Disabling the component stops FixedUpdate, so no new shots are started after death.
            enabled = false;
            isDie = true;
            lsEnemy_.Clear();
            OnDead();
        }
    }

    public override void OnDead()
    {
        base.OnDead();
    }
}
