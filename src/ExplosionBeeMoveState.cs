/*
 * Approach phase: the swarm flies toward the target enemy's head and switches to the attack state
 * once close enough. It falls back to idle when the target has no parent, has no enemy component
 * or is dead, and goes to leave when the lifetime ends.
 */
using UnityEngine;
using DG.Tweening;
[System.Serializable]
public class ExplosionBeeMoveState : FSMState
{

    [System.NonSerialized]
    public BeeController parent;
    Collider2D targetColl;
    Transform thisTrans;
    EnemyControl enemy;
    Transform goToThis;
    public override void OnEnter(object userData)
    {
        targetColl = (Collider2D)userData;
        // These entry checks send the swarm back to idle instead of flying at a target with no
        // parent, no EnemyControl or a dead enemy.
        if (targetColl == null || targetColl.transform.parent == null)
        {
            parent.GoToState(parent.idleState);
            return;
        }
        enemy = targetColl.transform.parent.GetComponent<EnemyControl>();
        thisTrans = parent.transform;
        goToThis = enemy != null ? enemy.headTrans : null;
        if (enemy == null)
        {
            parent.GoToState(parent.idleState);
            return;
        }
        if (enemy.isDie)
        {
            parent.GoToState(parent.idleState);
            return;
        }
        parent.isStart = true;

        base.OnEnter();
    }
    public override void OnUpdate()
    {
        parent.timeLeft -= Time.deltaTime;
        if (parent.timeLeft <= 0)
        {
            parent.GoToState(parent.leaveState);
            return;
        }
        if (enemy == null || goToThis == null)
        {
            parent.GoToState(parent.idleState);
            return;
        }
        if (enemy.isDie)
        {
            parent.GoToState(parent.idleState);
            return;
        }
        thisTrans.position = Vector3.Lerp(thisTrans.position, new Vector2(goToThis.position.x, goToThis.position.y + 0.5f), Time.deltaTime * 2);
        // Movement aims 0.5 above the head, but arrival is measured against a point 1 above it;
        // coming within 1 unit hands the same collider to the attack state.
        if (Vector2.Distance(new Vector2(thisTrans.position.x, thisTrans.position.y), new Vector2(goToThis.position.x, goToThis.position.y + 1)) <= 1)
        {
            parent.GoToState(parent.actionState,targetColl);
        }
        base.OnUpdate();

    }

    public override void OnExit()
    {
        parent.isStart = false;
        base.OnExit();
    }
}
