/*
 * Decision state for a ZizikaControl, entered between flights and attacks. With no return point
 * pending, it either swoops to just beside the player for a melee attack or switches to the ranged
 * attack, with even odds. When the melee attack comes back here, it flies to the random point
 * picked before the swoop and then resumes moving.
 */
using DG.Tweening;
using System;
using UnityEngine;
[Serializable]
public class FSM_ZIdleState : FSMState
{
    [SerializeField]
    public ZizikaControl parent;
    Transform enemyTrans = null;
    float distance;
    /// <summary>
    /// An x of -10 marks that no return point is pending.
    /// </summary>
    Vector3 posOrigin = new Vector3(-10, 0, 0);

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.audioSource.loop = true;

        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        if (posOrigin.x != -10)
        {
            // enemyTrans is assigned only in the swoop branch, which always runs before a return
            // point exists.
            distance = Vector3.Distance(enemyTrans.position, posOrigin);
            parent.PlaySound(parent.moveSound);
            // The flight time is distance / 2 / speed, so 6 units at speed 3 take 1 second.
            parent.tween = enemyTrans.DOMove(posOrigin, distance / 2 / parent.config.speed).OnComplete(() =>
            {
                parent.GoToState(parent.moveState);
                posOrigin = new Vector3(-10, 0, 0);
            });
        }
        else
        {
            // Range(0, 100) yields 0 to 99, so the even test picks each branch half the time.
            if (UnityEngine.Random.Range(0, 100) % 2 == 0)
            {
                enemyTrans = parent.transform;
                // The return point is chosen before the swoop and is used when the melee attack
                // goes back to idle.
                posOrigin = new Vector3(UnityEngine.Random.Range(-3f, 6.8f), UnityEngine.Random.Range(-2f, 2f), 0);
                Vector3 posTarget = new Vector3(parent.playerTrans.position.x + 1f, parent.playerTrans.position.y + 1.5f, 0);
                distance = Vector3.Distance(enemyTrans.position, posTarget);
                parent.PlaySound(parent.moveSound);
                parent.tween = enemyTrans.DOMove(posTarget, distance / 2 / parent.config.speed).OnComplete(() =>
                {
                    parent.GoToState(parent.attackState);
                });
            }
            else
            {
                parent.GoToState(parent.attackDistanceState);
            }
        }
        
        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
