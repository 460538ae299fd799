/*
 * Tutorial target that disappears on its first hit and reports its list index.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void ShootObstacleHandler(int number);

public class ShootingObstacle : EnemyOnDamage
{
    public ShootingObstacleController obstacleController;

    public override void ApplyDamage(float damage, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        // The index is read before removal, so later obstacles shift down by one afterward.
        int index = obstacleController.listObstacle.FindIndex((ShootingObstacle ob) => 
        {
            return ob == this;
        });

        obstacleController.listObstacle.Remove(this);
        obstacleController.CheckEndTutorial(index);

        Destroy(gameObject);
    }
}
