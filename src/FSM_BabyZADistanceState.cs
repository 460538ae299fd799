/*
 * Fires the ranged attack: plays the ranged clip once, waits 0.6 s, spawns a bullet at the tongue
 * bone, then after 0.333 s returns to the move state. Entering it sets attackSound to farSound.
 * The timers live in parent.tween so that OnExit and a freeze can reach them.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_BabyZADistanceState : FSMState
{
    [SerializeField]
    public BabyZombieControl parent;
    Vector3 posShoot;

    Transform enemyTrans;
    public override void OnEnter()
    {
        parent.dataBiding.AttackDistance = true;
        parent.attackSound = parent.farSound;
        if (parent.dataBiding.anim.timeScale == 0f)
            parent.dataBiding.anim.timeScale = 1f;
        enemyTrans = parent.transform;
        float timeCount = 0f;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1f, 0.6f).OnComplete(() =>
        {
            // The bone's WorldX and WorldY are in skeleton space, so TransformPoint converts them
            // into a world position that follows the enemy's transform.
            posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY));
            parent.AttackByBullet("bullet_babyzombie", posShoot);
            // The counter starts at 0 and ends at 0, so only the duration matters; the same
            // applies to both tweens in this file.
            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0f, 0.333f).OnComplete(() =>
            {
                parent.GoToState(parent.moveState);
            });
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
            parent.tween.Kill();
        parent.dataBiding.AttackDistance = false;
        base.OnExit();
    }
}
