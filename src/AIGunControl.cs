/*
 * Ground gun that fires a short timed burst at the first ground enemy in reach. It uses the same
 * delay/timeAttack cycle as the other turrets: it snapshots the enemies, picks the first visible,
 * living, non-flying one and restarts AttackBullet. The coroutine spawns two straight pooled
 * bullets and applies two DamageEnemy hits on a fixed schedule. SetPosition puts the gun in the
 * lower slot unless the mission has a defence with config id 6; then it moves to the upper slot
 * with a lower sorting order.
 */
using System.Collections;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class AIGunControl : DefenceControl
{
    public AIGunDataBiding dataBiding;
    public Transform fireBullet;
    private Vector3 gunTrans;
    private Vector3 enemyTrans;
    private Vector3 direction;

    public Tween tween;


    private void Awake()
    {
        dataBiding.Settup();
    }

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        base.Settup(config_, level_);

        currentHP = maxHP = config.GetHPRecords()[level];
        timeAttack = config.GetAttackSpeedRecords()[level];
        // The radius always comes from the level 0 record, whatever the level.
        radius = config.GetRadiusRecords()[0];
    }

    public override void SetPosition()
    {
        base.SetPosition();
        transform.position = posDown;
        render.sortingOrder = 8;

        foreach (var df in DataMissionManager.instance.lsDefence)
        {
            if (df.config.id == 6)
            {
                // The break stops at the first id 6 match. The upper slot and sorting order 4 then
                // replace the lower-slot defaults set just above.
                transform.position = posUp;
                render.sortingOrder = 4;
                break;
            }
        }

        gunTrans = transform.position;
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

                    // Reach is 6.5 + rangerAtt past the gun. With the gun at x = -2 and rangerAtt
                    // 1, enemies at x ≤ 5.5 qualify.
                    if (gunTrans.x + 6.5f + rangerAtt >= enemyTrans.x)
                    {
                        dataBiding.Attack = true;
                        delay = 0;
                        // Restarting the coroutine drops any hits still pending from the previous
                        // burst, so a timeAttack under 1 s can cut a burst short.
                        StopCoroutine("AttackBullet");
                        StartCoroutine("AttackBullet", enemy);
                        break;
                    }
                }
            }
        }

        UpRangerAttack(ranger_);
    }

    private IEnumerator AttackBullet(EnemyControl enemy)
    {
        // Timeline: the first bullet fires at 0.6 s, the second bullet and first hit at 0.8 s, and
        // the second hit at 1.0 s. The hits come from these DamageEnemy calls, not from bullet
        // travel.
        yield return new WaitForSeconds(0.6f);
        PlaySound(attackSound);

        OnDamageEnemy(enemy);
        yield return new WaitForSeconds(0.2f);

        OnDamageEnemy(enemy);
        DamageEnemy(enemy);
        yield return new WaitForSeconds(0.2f);

        DamageEnemy(enemy);
        yield return null;
    }


    private void OnDamageEnemy(EnemyControl enemy)
    {
        var go = PoolManager.Pools["Bullet_AIGun"].Spawn("bullet_aigun");

        var bullet = go.GetComponent<BulletAIGun>();

        go.position = fireBullet.position;

        // Calculate the direction
        direction = enemyTrans - go.position;
        // Normalize the vector
        direction.Normalize();

        bullet.Settup(ref direction, enemyTrans, 0f);

        // The bullet moves at 10 units per second along the unit direction.
        go.GetComponent<Rigidbody2D>().velocity = direction * 10f;
    }

    public override void OnDamage(float damage)
    {
        base.OnDamage(damage);

        // The !isDie guard makes the death sequence run only once.
        if (currentHP <= 0 && !isDie)
        {
            dataBiding.Die = true;
            StopCoroutine("AttackBullet");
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
