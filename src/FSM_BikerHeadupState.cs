/*
 * Drives the Biker's headup charge. It plays the headup clip, raises speedMove by half once per
 * state object, and loops the audio at pitch 3. On each physics step it moves left with the
 * slow-scaled animation speed, and it switches to headupdieState once the target is within attack
 * range. OnExit restores loop, pitch and isStart, and adds the slow share back.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_BikerHeadupState : FSMState
{
    [SerializeField] public BikerControl parent;

    private Transform enemyTrans;

    private bool isSet;
    private float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Headup = true;
        parent.isStart = true;
        parent.audioSource.loop = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1.0f;

        // isSet keeps the 1.5 multiplier from stacking on re-entry. For example, speedMove 2
        // becomes 3 once and stays 3.
        if(!isSet)
        {
            parent.speedMove *= 1.5f;
            isSet = true;
        }
        enemyTrans = parent.transform;
        parent.audioSource.pitch = 3;
        // Baseline the slow percentage is subtracted from on each step.
        tempTimeScale = parent.dataBiding.anim.timeScale;

        base.OnEnter();
    }
    public override void OnFixedUpdate()
    {
        Vector3 posEnemy = enemyTrans.position;
        // Lerp at t = fixedDeltaTime shifts x left by speedMove times the step, e.g. 3 × 0.02 =
        // 0.06 per step.
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);

        if (parent.dataBiding.anim.timeScale != (tempTimeScale - parent.slow / 100.0f))
        {
            // Example: baseline 1 with slow 20 runs the clip at 0.8.
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100.0f;
        }

        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.headupdieState);
        }

        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.audioSource.pitch = 1.0f;
        parent.isStart = false;

        parent.dataBiding.Headup = false;
        base.OnExit();
    }
}
