/*
 * Melee ground defence in the lower slot. On each interval it hits the first visible, living,
 * ground enemy in reach, moves a particle effect onto that target and shows it for 1 s. It pushes
 * enemy ranges up to ranger_ on every step. On death it fades its sprite over 2 s while the base
 * class hides the children and destroys the object after the same 2 s. Unlike the gun and bazooka,
 * it sets no die animation flag.
 */
using DG.Tweening;
using UnityEngine;

public class SuperCatControl : DefenceControl
{
    public SuperCatDataBiding dataBiding;
    public GameObject particleGO;
    public SpriteRenderer sprSuperCat;
    private Vector3 catTrans;
    private Vector3 enemyTrans;

    private void Awake()
    {
        dataBiding.Settup();
    }

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        base.Settup(config_, level_);

        render.sortingOrder = 8;

        currentHP = maxHP = config.GetHPRecords()[level];
        timeAttack = config.GetAttackSpeedRecords()[level];
        // The radius comes from the level 0 record, while HP and the attack interval follow level.
        radius = config.GetRadiusRecords()[0];
    }

    public override void SetPosition()
    {
        base.SetPosition();
        transform.position = posDown;
        catTrans = transform.position;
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

        // delay resets on each strike, so the particle is hidden 1 s after it appears. If
        // timeAttack is under 1 s and strikes keep coming, the particle never hides.
        if (particleGO.activeInHierarchy && delay >= 1f)
        {
            particleGO.SetActive(false);
        }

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

                    // With the cat at x = -3 and radius 0.8, enemies at x ≤ -1 are hit.
                    if (catTrans.x + 1.2f + radius >= enemyTrans.x)
                    {
                        dataBiding.Attack = true;
                        PlaySound(attackSound);

                        particleGO.transform.position = enemyTrans;
                        particleGO.SetActive(true);

                        DamageEnemy(enemy);

                        delay = 0;

                        break;
                    }
                }
            }
        }

        UpRangerAttack(ranger_);
    }

    public override void OnDamage(float damage)
    {
        base.OnDamage(damage);

        if (currentHP <= 0 && !isDie)
        {
            enabled = false;
            isDie = true;
            lsEnemy_.Clear();
            OnDead();
        }
    }

    public override void OnDead()
    {
        // The fade starts before base.OnDead hides the children and schedules the 2 s destroy.
        sprSuperCat.DOFade(0, 2f);
        base.OnDead();
    }
}
