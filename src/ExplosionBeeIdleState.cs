/*
 * Idle phase of a bee swarm: while its lifetime lasts, it searches every half second for colliders
 * within radius 15 on the masked layers and flies to a random one.
 */
using UnityEngine;
using DG.Tweening;
[System.Serializable]
public class ExplosionBeeIdleState : FSMState
{
    [System.NonSerialized]
    public BeeController parent;

    LayerMask mask = 768;
    Transform thisTrans;

    float timer = 0;
    public override void OnEnter()
    {
        thisTrans = parent.transform;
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
        timer += Time.deltaTime;
        if (timer >= 0.5f)
        {
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll(thisTrans.position, 15,mask);
            if (hitColliders.Length>0)
            {
                int ran = Random.Range(0, hitColliders.Length);
                Collider2D c = hitColliders[ran];

                parent.GoToState(parent.moveState,c);

            }
            // The timer resets after each search whether or not a target was found, so scans stay
            // half a second apart.
            timer = 0;
        }
     
        base.OnUpdate();

    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
