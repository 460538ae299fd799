/*
 * Row of ground mines. An unspent mine triggers when a ground enemy's x comes within 0.4 of it. It
 * then damages every snapshot enemy whose x is within radius of the mine, ignoring y. Level sets
 * how many mines are armed: one at level 0, two at level 1, all at higher levels. The mine lists
 * are indexed together and must have the same length. Spent mines are hidden once 1 s has passed
 * since the latest trigger, and the object is destroyed once mines 0 to 2 are all inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class SensorBombControl : DefenceControl
{
    public List<SensorBombDataBiding> lsDataBiding;
    public List<Transform> lsBombTrans;
    private List<Vector2> lsBombVector2;
    private Vector2 enemyTrans;
    private List<bool> lsBombSpent;

    private void Awake()
    {
        lsBombVector2 = new List<Vector2>();
        lsBombSpent = new List<bool>();

        foreach (var item in lsDataBiding)
        {
            item.Settup();
        }
    }

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        transform.position = ScenceConfig.instance.posSensorBomb.position;

        // Mine positions are captured once here. The lists come from Awake, so calling Settup
        // twice would append duplicates.
        for (int i = 0; i < lsBombTrans.Count; i++)
        {
            lsBombVector2.Add(new Vector2(lsBombTrans[i].position.x, lsBombTrans[i].position.y));
            lsBombSpent.Add(false);
        }

        base.Settup(config_, level_);

        render.sortingOrder = -11;
        radius = config.GetRadiusRecords()[level];

        // Disarmed mines are marked spent and hidden up front, so they can never trigger. This
        // assumes at least three mines.
        if (level == 0)
        {
            lsBombTrans[1].gameObject.SetActive(false);
            lsBombSpent[1] = true;

            lsBombTrans[2].gameObject.SetActive(false);
            lsBombSpent[2] = true;
        }
        else if (level == 1)
        {
            lsBombTrans[2].gameObject.SetActive(false);
            lsBombSpent[2] = true;
        }
    }

    public override void DamageEnemy(EnemyControl enemy)
    {
        base.DamageEnemy(enemy);
    }

    private void FixedUpdate()
    {
        delay += Time.fixedDeltaTime;

        for (int i = 0; i < lsDataBiding.Count; i++)
        {
            // delay is shared by all mines and reset at each trigger, so a spent mine stays
            // visible until 1 s after the most recent trigger.
            if (lsDataBiding[i].Attack && delay >= 1f)
            {
                lsBombTrans[i].gameObject.SetActive(false);
            }
        }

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

                for (int i = 0; i < lsDataBiding.Count; i++)
                {
                    if (!lsBombSpent[i])
                    {
                        // Trigger window: a mine at x = 3 fires for an enemy with x in [2.6, 3.4].
                        if (lsBombVector2[i].x + 0.4f >= enemyTrans.x)
                        {
                            if (lsBombVector2[i].x - 0.4f <= enemyTrans.x)
                            {
                                lsBombSpent[i] = true;

                                lsDataBiding[i].Attack = true;

                                PlaySound(attackSound);

                                // The blast loop has no type filter, so flying, hidden and dead
                                // enemies are tested too. DamageEnemy then skips any enemy with HP
                                // of 0 or below.
                                foreach (var e in lsEnemy_)
                                {
                                    enemyTrans = e.targetBullet.position;

                                    // With radius 1.5 and a mine at x = 3, enemies with x from 1.5
                                    // to 4.5 are hit.
                                    if (lsBombVector2[i].x + radius >= enemyTrans.x)
                                    {
                                        if (lsBombVector2[i].x - radius <= enemyTrans.x)
                                        {
                                            DamageEnemy(e);
                                        }
                                    }
                                }

                                delay = 0;
                            }
                        }
                    }
                }
            }
        }

        // Exactly three mine slots are checked, so the object is destroyed only once slots 0, 1
        // and 2 are all hidden.
        if (!lsBombTrans[0].gameObject.activeInHierarchy && !lsBombTrans[1].gameObject.activeInHierarchy &&
            !lsBombTrans[2].gameObject.activeInHierarchy)
        {
            lsEnemy_.Clear();
            Destroy(gameObject);
        }
    }
}
