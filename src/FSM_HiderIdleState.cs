/*
 * Aims the exposed hider at the player. It finds the angle to a point 1 unit above the player's
 * position, tweens the upper-body rotation from 0 to that angle over config.atk_speed seconds,
 * then goes to the attack state. While exposed, its sorting order is raised to -7.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_HiderIdleState : FSMState
{
   [SerializeField]
    public HiderControl parent;


    private Transform enemyTrans;
    private Vector3 playerPos;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
       
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        playerPos = new Vector3(SingletonMono<ScenceConfig>.instance.posPlayer.position.x, SingletonMono<ScenceConfig>.instance.posPlayer.position.y + 1); 
        enemyTrans = parent.transform; 
        parent.isHiding = false;
        parent.ChangeLayerEnemy(-7);
        Vector3 playerPosInHider = enemyTrans.InverseTransformPoint(playerPos);
        // The player point is in the hider's local space, and both axes are negated before Atan2.
        // For example, local (-1, -1) gives Atan2(1, 1) = 45 degrees.
        float angleTarget = Mathf.Atan2(-playerPosInHider.y, -playerPosInHider.x) * Mathf.Rad2Deg;


        if (playerPosInHider.y < enemyTrans.position.y)
        {
            parent.extraRotation = -angleTarget;
        }
        else
        {
            parent.extraRotation = angleTarget;
        }

        var originalAngle = 0f;

        // The OnUpdate callback overwrites extraRotation on every tween step, so the value set
        // just above lasts only until the tween's first update.
        parent.tween = DOTween.To(() => originalAngle, x => originalAngle = x, angleTarget, parent.config.atk_speed).OnUpdate(() =>
        {
            parent.extraRotation = originalAngle;

        }).OnComplete(() =>
        {
            
                parent.GoToState(parent.attackState);

        });

        
        base.OnEnter();
    }

    

    public override void OnExit()
    {

        if (parent.tween != null)
        {
            parent.tween.Kill();
        }

        parent.dataBiding.Idle = false;
       
       
        base.OnExit();
    }

   

}
