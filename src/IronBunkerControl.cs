/*
 * Passive defence placed at the bunker anchor. It adds value to the player's health and max health
 * once. On every fixed step it raises each enemy's attack range to at least 2.7 minus
 * sortingOrder/18.
 */
using UnityEngine;

public class IronBunkerControl : DefenceControl
{
    private bool isPlusHealth = false;

    public override void Settup(ConfigDefenceRecord config_, int level_)
    {
        // The position is set before base.Settup, which does not move the transform.
        transform.position = ScenceConfig.instance.posBunker.position;

        base.Settup(config_, level_);

        render.sortingOrder = -1;
    }

    public override void PlusHealth()
    {
        base.PlusHealth();
    }

    public override void UpRangerAttack(float ranger)
    {
        foreach (var enemy in DataMissionManager.instance.lsEnemy)
        {
            if (enemy.rangerAttack < ranger - ((float)enemy.render.sortingOrder / 18))
            {
                enemy.rangerAttack = ranger - ((float)enemy.render.sortingOrder / 18);
            }
        }
    }

    private void FixedUpdate()
    {
        UpRangerAttack(2.7f);

        // The flag limits the bonus to a single use, on the first fixed step where player health
        // is positive.
        if (!isPlusHealth && PlayerControl.instance.health > 0)
        {
            isPlusHealth = true;
            PlusHealth();
        }
    }
}
