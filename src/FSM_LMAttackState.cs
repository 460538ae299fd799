/*
 * Single-shot attack for LongMouthControl. The Attack flag starts the attack animation. After
 * 0.3335 s a bullet is fired from the gun bone's current world position. A second 0.3335 s delay
 * then returns to moveState, about 0.667 s in total. Each pending delay sits in parent.tween, so
 * OnExit can kill it and the freeze logic can pause it.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class FSM_LMAttackState : FSMState
{
    [SerializeField]
    public LongMouthControl parent;

    private Vector3 posShoot;
    private Transform enemyTrans;

    public override void OnEnter()
    {
        this.parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.3335f).OnComplete(() =>
        {
            // The muzzle is computed at fire time from the live bone, so it follows the
            // animation's pose at that moment.
            posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
            this.parent.AttackByBullet("bullet_longmouth", posShoot);
            // timeCount is already 1 here, so this tween animates 1 to 1 and serves only as a
            // delay.
            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.3335f).OnComplete(() =>
            {
                this.parent.GoToState(parent.moveState);
            });
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
            parent.tween.Kill(false);
        // In LongMouthDataBiding, clearing Attack switches track 0 to the looping idle animation.
        this.parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
