using UnityEngine;

public class LazerRadarControl : DefenceControl
{
    public LazerRadarDataBiding dataBiding;
    public LineRenderer line;
    private Vector2 gunTrans;
    private Vector2 enemyTrans;

    private void Awake()
    {
        dataBiding.Settup();
        line.enabled = false;
        line.sortingOrder = 20 - 1;
    }

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        transform.position = ScenceConfig.instance.posAerogun.position;
        // Range is measured in 2D from this cached anchor position.
        gunTrans = new Vector2(transform.position.x, transform.position.y);

        base.Settup(config_, level_);
        render.sortingOrder = 1;
        // No HP is set here, so this defence keeps whatever currentHP and maxHP it already has.
        timeAttack = config.GetAttackSpeedRecords()[level];
    }

    public override void LightEnemy(EnemyControl enemy)
    {
        base.LightEnemy(enemy);
    }

    private void FixedUpdate()
    {
        delay += Time.fixedDeltaTime;

        if (line.enabled && delay >= 0.1f)
        {
            line.enabled = false;
        }

        if (delay >= timeAttack)
        {
            lsEnemy_.Clear();

            lsEnemy_.AddRange(DataMissionManager.instance.lsEnemy);

            foreach (var enemy in lsEnemy_)
            {
                enemyTrans = new Vector2(enemy.targetBullet.position.x, enemy.targetBullet.position.y);

                // Hidden enemies are skipped only after the range test passes. A skipped enemy
                // does not stop the search.
                if (enemy.isFly && Vector2.Distance(gunTrans, enemyTrans) <= 7f && !enemy.isDie)
                {
                    if (enemy.isHiding)
                    {
                        continue;
                    }
                    dataBiding.Attack = true;
                    PlaySound(attackSound);
                    LightEnemy(enemy);

                    float x = Mathf.Abs(enemyTrans.x - gunTrans.x);

                    line.SetPosition(0, new Vector3(gunTrans.x, gunTrans.y + 1.3f, 0));
                    // The middle points sit at 1/3 and 2/3 of the horizontal gap, always to the
                    // right of the gun, with y random in ±x/10 around world y 0. For a gap of 6,
                    // they sit at +2 and +4 with y in [-0.6, 0.6].
                    line.SetPosition(1,
                        new Vector3(gunTrans.x + (x * 1 / 3f), Random.Range(-x / 10, x / 10), 0));
                    line.SetPosition(2,
                        new Vector3(gunTrans.x + (x * 2 / 3f), Random.Range(-x / 10, x / 10), 0));
                    line.SetPosition(3, new Vector3(enemyTrans.x, enemyTrans.y, 0));

                    line.enabled = true;

                    delay = 0;

                    break;
                }
            }
        }
    }
}
