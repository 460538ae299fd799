/*
 * Runs a parachutist's attack as two timed steps. On entry it starts the attack animation and a
 * 0.4 s tween that serves only as a timer. When that ends it fires one bullet from the gun bone. A
 * second 0.267 s timer then returns the enemy to idle. Each timer is stored in parent.tween, so
 * OnExit kills whichever one is pending and an interrupted attack never fires or changes state
 * late.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
[System.Serializable]
public class FSM_ParaAttackState : FSMState
{
    [SerializeField]
    public ParachutistControl parent;
    /// <summary>
    /// World-space muzzle point, recomputed at the moment of firing so it follows the body's
    /// current position and pose.
    /// </summary>
    Vector3 posShoot;
    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        parent.enemyTrans = parent.transform;
        float timeCount = 0;
        // Tweens 0 to 0, so the value never changes; only the 0.4 s duration and OnComplete
        // matter.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0f, 0.4f)
             .OnComplete(() =>
             {
                 // The gun bone's WorldX/WorldY are in skeleton space; TransformPoint on the enemy
                 // transform converts them to a world position for the bullet.
                 posShoot = parent.enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
                 parent.AttackByBullet("bullet_ganker",posShoot);    
                 // Overwrites parent.tween so OnExit kills this second timer rather than the
                 // finished first one.
                 parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0f, 0.267f)
                 .OnComplete(() =>
                 {
                          parent.GoToState(parent.idleState);
                 });
             });
          
        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Attack = false;
        base.OnExit();
    }

}
