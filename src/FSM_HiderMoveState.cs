/*
 * Slides the hider vertically out of or back into cover, with the direction given by the sign of
 * parent.speedMove. Rising above posY + 1 hands it to the idle (aiming) state, and sinking below
 * posY hands it to the down state. Each exit flips speedMove, so consecutive moves alternate
 * direction. The hiding spot opens on an upward entry and closes on a downward exit.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_HiderMoveState : FSMState
{
    public HiderControl parent;
    private Transform enemyTrans;

    public override void OnEnter()
    {
        parent.isHiding = true;
        parent.dataBiding.Move = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

       
        enemyTrans = parent.transform;

        parent.ChangeLayerEnemy(-9);

        if(parent.speedMove > 0)
        {
            parent.dataPositionHider.OnOpen();
        }

        base.OnEnter();
    }
   

    public override void OnFixedUpdate()
    {

        var posEnemy = enemyTrans.position;
       
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x, posEnemy.y + parent.speedMove, posEnemy.z), Time.fixedDeltaTime);

        if(enemyTrans.position.y > (parent.posY + 1))
        {
            parent.GoToState(parent.idleState);
        }
        else if(enemyTrans.position.y < parent.posY)
        {
            parent.GoToState(parent.downState);
        }
        parent.CheckEnterGameZone();

        base.OnFixedUpdate();
    }


    public override void OnExit()
    {
        if (parent.speedMove < 0)
        {
            parent.dataPositionHider.OnClose();
        }

        parent.speedMove = -parent.speedMove;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();

    }

    
}
