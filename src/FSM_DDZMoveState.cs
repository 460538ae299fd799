/*
 * Walks the parent leftward with a looping move sound and slowed animation, picking a new jump
 * distance of 3 to 5 units on each entry. Reaching a one-unit band at that distance beyond attack
 * range starts a jump; reaching attack range without jumping sends the parent to idle.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class FSM_DDZMoveState : FSMState
{
    [NonSerialized]
    public DaddyZombieControl parent;

    Transform playerTrans;
    Transform enemyTrans;
    float jumpDistance;
    float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;
        playerTrans = parent.playerTrans;
        enemyTrans = parent.transform;
        // Picked again on every entry, so each approach can start its jump at a different
        // distance.
        jumpDistance = UnityEngine.Random.Range(3f, 5f);
        tempTimeScale = parent.dataBiding.anim.timeScale;

        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 posEnemy = enemyTrans.position;
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);
        if (parent.dataBiding.anim.timeScale != (tempTimeScale - parent.slow / 100))
            parent.dataBiding.anim.timeScale = (tempTimeScale - parent.slow / 100);

        // With d = target x − player x − rangerAttack, the jump fires when jumpDistance − 1 < d ≤
        // jumpDistance. For jumpDistance 4, player x 0 and rangerAttack 2, that is a target x in
        // (5, 6]. An enemy that enters already nearer than the band walks on to idle at x ≤ 2.
        if (playerTrans.position.x + parent.rangerAttack + jumpDistance >= parent.targetBullet.position.x &&
            playerTrans.position.x + parent.rangerAttack + jumpDistance - 1 < parent.targetBullet.position.x)
        {
            parent.GoToState(parent.jumpState);
        }
        else
        if (playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.idleState);
        }
        parent.CheckEnterGameZone();
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        // Gives back the slow removed each step. The entry scale returns only if slow is unchanged
        // since the last step.
        parent.dataBiding.anim.timeScale += (parent.slow / 100);
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
