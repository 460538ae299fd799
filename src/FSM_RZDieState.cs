/*
 * Runs a rocket zombie's death. If the player x has reached targetBullet's x when death starts, it
 * also triggers the attack animation and flags isSuicide. Dead is called in both cases. After 0.8
 * s DataMissionManager.SudEnemy takes the enemy. OnExit kills both the move-state jump sequence
 * and the timer.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
[System.Serializable]
public class FSM_RZDieState : FSMState
{
    [SerializeField]
    public RocketZombieControl parent;
   
    
    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        // Same position test that FSM_RZMoveState uses to enter this state, so a zombie that got
        // there through that test always takes the suicide branch.
        if (parent.playerTrans.position.x >= parent.targetBullet.position.x)
        {
            parent.AttackByAnim();
            parent.isSuicide = true;
        }
        parent.Dead();

        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.8f)
             .OnComplete(() =>
             {
                 SingletonMono<DataMissionManager>.instance.SudEnemy(parent, null);
             });
        base.OnEnter();
    }
    public override void OnExit()
    {
        // The jump sequence from the move state is only paused there, so it is killed here.
        if (parent.sequence != null)
        {
            parent.sequence.Kill();
        }
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Die = false;
    }

}
