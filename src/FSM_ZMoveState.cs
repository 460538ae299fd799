using DG.Tweening;
using System;
using UnityEngine;
[Serializable]
public class FSM_ZMoveState : FSMState
{
    public ZizikaControl parent;
    Transform enemyTrans = null;
    Vector3 tempPos;
    Vector3 tempPosChange;
    float timeAttack;
    float timeSin;
    float delayTime;
    float horSpeed;
    float verSpeed;
    float camplitude;
    int changeMove;
    bool isRanger = false;
    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        enemyTrans = parent.transform;
        horSpeed = verSpeed = parent.speedMove;
        tempPosChange = tempPos = enemyTrans.position;
        camplitude = 0.4f;
        changeMove = UnityEngine.Random.Range(0, 2);

        delayTime = UnityEngine.Random.Range(0.5f, 1.5f);
        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
        {
            horSpeed = -horSpeed;
        }

        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
        {
            verSpeed = -verSpeed;
        }
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        base.OnEnter();
    }

    public override void OnUpdate()
    {
        if (!isRanger)
        {
            Vector3 posOrigin = enemyTrans.position;
            enemyTrans.position = Vector3.Lerp(posOrigin, new Vector3(posOrigin.x - parent.speedMove * 2, posOrigin.y, posOrigin.z),
                Time.deltaTime);
            tempPos = tempPosChange = enemyTrans.position;
        }

        Vector3 currentPos = enemyTrans.position;
        if ( currentPos.x >= SingletonMono<ScenceConfig>.instance.posEnterZone.position.x)
        {
            isRanger = false;
        }

        if (isRanger ||  parent.playerTrans.position.x + 9.8f > enemyTrans.position.x)
        {
            isRanger = true;
            timeSin += Time.deltaTime;
            switch (changeMove)
            {
                case 0:
                    tempPos.x += horSpeed * 2.4f * Time.deltaTime;
                    tempPos.y = tempPosChange.y + Mathf.Sin(timeSin * Mathf.Abs(verSpeed) * 8) * camplitude;
                    break;
                case 1:
                    tempPos.x = tempPosChange.x + Mathf.Sin(timeSin * Mathf.Abs(horSpeed) * 8) * camplitude;
                    tempPos.y += verSpeed * 2.4f * Time.deltaTime;
                    break;
            }

            if (tempPos.x < -3 || tempPos.x > 6)
            {
                horSpeed = -horSpeed;
            }

            if (tempPos.y < -2 || tempPos.y > 2)
            {
                verSpeed = -verSpeed;
            }

            tempPos = new Vector3(Mathf.Clamp(tempPos.x, -3, 6), Mathf.Clamp(tempPos.y, -2, 2), 0);

            enemyTrans.position = tempPos;
            if (timeSin >= delayTime)
            {
                parent.GoToState(parent.moveState);
                timeSin = 0;
            }

            timeAttack += Time.deltaTime;
            if (timeAttack >= parent.config.atk_speed)
            {
                parent.GoToState(parent.idleState);
                timeSin = 0;
                timeAttack = 0;
            }
        }
        parent.CheckEnterGameZone();
        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
