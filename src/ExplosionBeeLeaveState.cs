/*
 * Exit phase: the swarm drifts right each frame, and once it is 10 units past the scene's enter
 * zone it stops its sound and deactivates.
 */
using UnityEngine;
using DG.Tweening;
[System.Serializable]
public class ExplosionBeeLeaveState : FSMState
{

    [System.NonSerialized]
    public BeeController parent;

    Transform leaveArea, beeTrans;
    public override void OnEnter()
    {
        leaveArea = SingletonMono<ScenceConfig>.instance.posEnterZone;
        beeTrans = parent.transform;
        parent.isStart = true;
        base.OnEnter();
    }
    public override void OnUpdate()
    {
        Vector3 pos = beeTrans.position;
        // This moves a fixed fraction per frame rather than per second: with fixedDeltaTime 0.02
        // the step is 7.5 × 0.02 = 0.15 units.
        beeTrans.position = Vector3.Lerp(pos, new Vector3(pos.x + 7.5f, pos.y, pos.z), Time.fixedDeltaTime);
        if (beeTrans.position.x >= leaveArea.position.x + 10)
        {
			parent.beeEffect.Stop();
            parent.gameObject.SetActive(false);
        }
        base.OnUpdate();

    }

    public override void OnExit()
    {
        parent.isStart = false;
        base.OnExit();
    }
}
