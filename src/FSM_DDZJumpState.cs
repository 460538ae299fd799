/*
 * Runs the jump attack. Coming from move, it waits 0.3 s, arcs the parent to a point 1.2 units
 * beyond rangerAttack from the player's x, snaps there, fires the hit and goes idle 0.29 s later.
 * OnExit pauses rather than kills the tweens, and isJump marks a jump in progress. Re-entering
 * from another state therefore plays the jump clip from 0.6 s and resumes the paused chain without
 * starting a new one.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using System;
using UnityEngine;

[Serializable]
public class FSM_DDZJumpState : FSMState
{
    [NonSerialized]
    public DaddyZombieControl parent;
    Transform transEnemy;
    Tween tweenLocal;
    bool isJump;

    public override void OnEnter()
    {
        parent.attackSound = parent.handSound;
        if (!isJump)
        {
            parent.dataBiding.Jump = true;
        }
        else
        {
            parent.dataBiding.anim.state.SetAnimation(0, "Jump Attack", false).animationStart = 0.6f;
        }
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;
        transEnemy = parent.transform;

        if (parent.tween != null)
            parent.tween.Play();

        if (parent.sequence != null)
            parent.sequence.Play();

        float timeCount = 0;
        // Example: player x 0, rangerAttack 2 and enemy x 7 give a target x of 3.2 and a dis of
        // 3.8, so the arc rises dis / 4 = 0.95 units.
        Vector3 pos = new Vector3(parent.playerTrans.position.x + parent.rangerAttack + 1.2f, transEnemy.position.y, 0);
        float dis = transEnemy.position.x - pos.x;
        // Only an entry from move starts a new chain; any other previous state relies on the Play
        // calls above.
        if (parent.PreviousState == parent.moveState)
        {
            isJump = true;
            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.3f).OnComplete(() =>
            {
                parent.isFly = true;
                // isFly is true only between takeoff and the snap at the landing point.
                parent.sequence = transEnemy.DOJump(pos, dis / 4f, 1, 0.7f).SetEase(Ease.Linear).OnComplete(() =>
               {
                   parent.tween = transEnemy.DOMove(pos, 0.01f).OnComplete(() =>
                    {
                        parent.isFly = false;
                        parent.AttackByAnim();

                        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.29f).OnComplete(() =>
                        {
                            isJump = false;
                            parent.GoToState(parent.idleState);
                        });
                    });
               });
            });
        }
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.sequence != null)
            parent.sequence.Pause();

        if (parent.tween != null)
            parent.tween.Pause();

        parent.dataBiding.Jump = false;
        base.OnExit();
    }
}
