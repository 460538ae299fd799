/*
 * Runs a SlugX death. It sets isDie, plays the die animation, calls Dead, and after 0.667 s hands
 * the enemy to DataMissionManager.SudEnemy with no follow-up action. OnExit kills the timer, so
 * leaving the state early skips that hand-off.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
[System.Serializable]
public class FSM_SXDieState : FSMState
{
    [System.NonSerialized]
    public SlugXControl parent;

    public override void OnEnter()
    {
        
        // Raised before Dead so the owner's OnDamage check no longer re-enters this state.
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        parent.Dead();

        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.667f)
             .OnComplete(() =>
             {
                 SingletonMono<DataMissionManager>.instance.SudEnemy(parent, null);
             });
        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Die = false;
       
    }

}
