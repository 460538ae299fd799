/*
 * Fires one shot. After 0.4 seconds the GunFire bone position is converted to world space and
 * passed with bullet_biggunner to AttackByBullet. 0.6 seconds later the enemy goes back to moving.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_BGAttackState : FSMState
{
    [SerializeField]
    public BigGunnerControl parent;
    private Vector3 posShoot;
    private Transform enemyTrans;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        enemyTrans = parent.transform;
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.4f).OnComplete(delegate()
        {
            // TransformPoint maps the bone's skeleton coordinates through the enemy's transform,
            // applying its position, rotation and scale.
            posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
            parent.AttackByBullet("bullet_biggunner", posShoot);

            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.6f).OnComplete(delegate()
            {
                parent.GoToState(parent.moveState);

            });
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null) parent.tween.Kill(false);
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
