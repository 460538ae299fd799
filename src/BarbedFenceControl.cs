/*
 * Fixed fence that damages every ground enemy in its strip on each attack interval. Like the
 * bunkers, it raises enemy attack ranges with an offset that depends on sorting order. Its
 * placement and ranger_ depend on whether the mission has a defence with config id 1 or 5. It
 * overrides SetPosition without calling the base, so posUp, posDown and rangerAtt are not used.
 */
using UnityEngine;

public class BarbedFenceControl : DefenceControl
{
    private Transform barbedFenceTrans;
    private bool isBunker;

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        base.Settup(config_, level_);

        render.sortingOrder = 0;
        // The attack interval and radius come from the level 0 records, whatever the level.
        timeAttack = config.GetAttackSpeedRecords()[0];
        radius = config.GetRadiusRecords()[0];
    }

    public override void SetPosition()
    {
        Vector3 posOut = ScenceConfig.instance.posBarbedFence.position;

        foreach (var i in DataMissionManager.instance.lsDefence)
        {
            if (i.config.id == 1)
            {
                transform.position = posOut;
                ranger_ = 3.5f;
                isBunker = true;
                break;
            }
            else if (i.config.id == 5)
            {
                transform.position = posOut;
                ranger_ = 3.5f;
                isBunker = true;
                break;
            }
        }

        if (isBunker == false)
        {
            // Without such a defence, the fence sits 0.5 further left and pushes ranges to 3
            // instead of 3.5.
            transform.position = new Vector3(posOut.x - 0.5f, posOut.y, posOut.z);
            ranger_ = 3;
        }

        barbedFenceTrans = transform;
    }

    public override void UpRangerAttack(float ranger)
    {
        foreach (var enemy in DataMissionManager.instance.lsEnemy)
        {
            // Enemies with a higher sorting order get less range. With ranger 3.5 and sortingOrder
            // 9, the target is 3.0. Ranges are only ever raised here.
            if (enemy.rangerAttack < ranger - ((float)enemy.render.sortingOrder / 18))
            {
                enemy.rangerAttack = ranger - ((float)enemy.render.sortingOrder / 18);
            }
        }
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
                if (!enemy.isFly && !enemy.isDie)
                {
                    // There is no break, so every qualifying enemy is hit on each interval, and
                    // hidden enemies are not skipped. With the fence at x = 0, radius 1 and
                    // sortingOrder 18, enemies at x ≤ 1.2 are hit.
                    if ((barbedFenceTrans.position.x + 1.2f + radius - ((float)enemy.render.sortingOrder / 18)) >=
                        enemy.targetBullet.position.x)
                    {
                        DamageEnemy(enemy);
                    }
                }
            }

            // delay is reset on every interval, whether or not anything was hit.
            delay = 0;
        }

        UpRangerAttack(ranger_);
    }
}
