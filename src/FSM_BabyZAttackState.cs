/*
 * Plays the melee clip once with attackSound set to nearSound, calls AttackByAnim after 0.5 s, and
 * 0.333 s later returns to the move state. The timers are stored in parent.tween so that OnExit
 * can kill them.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_BabyZAttackState : FSMState
{
    [SerializeField]
    public BabyZombieControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        parent.attackSound = parent.nearSound;
        if (parent.dataBiding.anim.timeScale == 0f)
            parent.dataBiding.anim.timeScale = 1f;
        float timeCount = 0f;

        // The tween runs from 0 to 0, which changes nothing, so only the 0.5 s duration matters.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x , 0f, 0.5f).OnComplete(() =>
        {
            parent.AttackByAnim();
            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0f, 0.333f).OnComplete(() =>
            {
                parent.GoToState(parent.moveState);
            });
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        // Clearing the flag switches track 0 back to the idle loop before the pending tween is
        // killed.
        parent.dataBiding.Attack = false;
        if (parent.tween != null)
            parent.tween.Kill();
        base.OnExit();
    }
}
