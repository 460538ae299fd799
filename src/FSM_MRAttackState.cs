/*
 * Drives the MeatRoller's beam attack as a chain of DOTween stages. A 1-second charge comes first,
 * then the beam's far end sweeps from the gun bone to a random target, a hold calls AttackByAnim,
 * and the near end sweeps to the target before the enemy returns to idle. Each stage stores itself
 * in parent.tween, so the parent's freeze logic pauses and resumes whichever stage is running and
 * OnExit kills it. The line renderer and impact objects are shown only while the beam is live.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class FSM_MRAttackState : FSMState
{
    [SerializeField]
    public MeatRollerControl parent;

    private Transform enemyTrans;

    private Vector3 posTarget;

    public FSM_MRAttackState()
    {
    }

    public override void OnEnter()
    {
        this.parent.dataBiding.Attack = true;
        if (this.parent.dataBiding.anim.timeScale == 0f)
        {
            this.parent.dataBiding.anim.timeScale = 1f;
        }
        this.parent.isBullet = true;
        this.enemyTrans = this.parent.transform;
        // The target is picked in a fixed box, x from -6.2 to -3.8 and y from -2.8 to 0.2.
        this.posTarget = new Vector3(UnityEngine.Random.Range(-6.2f, -3.8f),
            UnityEngine.Random.Range(-2.8f, 0.2f), 0f);
        float timeCount = 0f;
        Tween chargeTween = DOTween.To(()=> timeCount, delegate(float x)
        {
            timeCount = x;
        }, 1f, 1f).OnComplete(delegate
        {
            this.parent.dataBiding.anim.timeScale = 0.5f;
            // Both ends start at the gun bone, so the beam begins with zero length.
            this.parent.transStartLine.position =
                this.enemyTrans.TransformPoint(new Vector3(this.parent.gunBone.WorldX,
                    this.parent.gunBone.WorldY));
            this.parent.transEndLine.position =
                this.enemyTrans.TransformPoint(new Vector3(this.parent.gunBone.WorldX,
                    this.parent.gunBone.WorldY));
            this.parent.lineRender.SetPosition(0,
                this.parent.transStartLine.position);
            this.parent.lineRender.SetPosition(1,
                this.parent.transEndLine.position);
            float distance = Vector3.Distance(this.posTarget,
                this.parent.transStartLine.position);
            this.parent.impactStart.SetActive(true);
            this.parent.impactEnd.SetActive(true);
            this.parent.lineRender.enabled = true;
            // The sweep runs at 40 units per second, so a distance of 8 takes 0.2 s; the near end
            // is refreshed on each update because the body keeps animating.
            this.parent.tween = this.parent.transEndLine.DOMove(this.posTarget,
                distance / 40f, false).SetEase(Ease.Linear).OnUpdate(delegate
            {
                this.parent.lineRender.SetPosition(1,
                    this.parent.transEndLine.position);
                this.parent.lineRender.SetPosition(0,
                    this.enemyTrans.TransformPoint(new Vector3(this.parent.gunBone.WorldX,
                        this.parent.gunBone.WorldY)));
            }).OnComplete(delegate
            {
                this.parent.AttackByAnim();
                // The hold shrinks with range: for a distance of 8 it lasts 0.534 - 8/20 = 0.134
                // s.
                this.parent.tween = DOTween.To(()=> timeCount, delegate(float x)
                    {
                        timeCount = x;
                    }, 1f, 0.534f - distance / 20f).OnUpdate(delegate
                {
                    this.parent.lineRender.SetPosition(0,
                        this.enemyTrans.TransformPoint(new Vector3(this.parent.gunBone.WorldX,
                            this.parent.gunBone.WorldY)));
                }).OnComplete(delegate
                {
                    this.parent.impactStart.SetActive(false);
                    this.parent.tween = this.parent.transStartLine.DOMove(this.posTarget,
                        distance / 40f, false).SetEase(Ease.Linear).OnUpdate(delegate
                    {
                        this.parent.lineRender.SetPosition(0,
                            this.parent.transStartLine.position);
                    }).OnComplete(delegate
                    {
                        this.parent.lineRender.enabled = false;
                        this.parent.impactEnd.SetActive(false);
                        this.parent.dataBiding.anim.timeScale = 1f;
                        // A dead enemy is not sent back to idle.
                        if (!this.parent.isDie)
                        {
                            this.parent.GoToState(this.parent.idleState);
                        }
                    });
                });
            });
        });
        // Assigned after the chain is built; each later stage overwrites parent.tween when it
        // starts.
        this.parent.tween = chargeTween;
        base.OnEnter();
    }

    /// <summary>
    /// Restores speed, hides the beam and kills the running stage, so an interrupted attack leaves
    /// no beam or effect behind.
    /// </summary>
    public override void OnExit()
    {
        this.parent.dataBiding.anim.timeScale = 1f;
        this.parent.lineRender.enabled = false;
        this.parent.impactStart.SetActive(false);
        this.parent.impactEnd.SetActive(false);
        if (this.parent.tween != null)
        {
            this.parent.tween.Kill(false);
        }
        this.parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
