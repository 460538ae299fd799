/*
 * Glue patch that checks every ground, living enemy on each fixed step. Enemies inside its zone
 * are slowed and all others are restored. The base MakeSlow and MakeNormal use the slowed flag, so
 * the slow is applied once on entry and undone once on exit.
 */
using UnityEngine;

public class SuperGlueControl : DefenceControl
{
    private Transform superGlueTrans;

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        transform.position = ScenceConfig.instance.posSuperGlue.position;

        superGlueTrans = transform;

        base.Settup(config_, level_);

        // The radius comes from the level 0 record, whatever the level.
        render.sortingOrder = -11;
        radius = config.GetRadiusRecords()[0];
    }

    private void FixedUpdate()
    {
        foreach (var enemy in DataMissionManager.instance.lsEnemy)
        {
            if (!enemy.isFly && !enemy.isDie)
            {
                // The x test uses the enemy's targetBullet, while the y tests use its transform.
                // With the patch at (0, -1) and radius 1, enemies with x ≤ 3 and y in [-2, 0] are
                // slowed.
                if ((superGlueTrans.position.x + 2f + radius) >= enemy.targetBullet.position.x)
                {
                    if (superGlueTrans.position.y + 1 >= enemy.transform.position.y)
                    {
                        if (superGlueTrans.position.y - 1 <= enemy.transform.position.y)
                        {
                            MakeSlow(enemy);
                            continue;
                        }
                    }
                }

                // Ground enemies outside the zone are restored here. Flying and dead enemies are
                // left unchanged.
                MakeNormal(enemy);
            }
        }
    }

    public override void MakeSlow(EnemyControl enemy)
    {
        base.MakeSlow(enemy);
    }

    public override void MakeNormal(EnemyControl enemy)
    {
        base.MakeNormal(enemy);
    }
}
