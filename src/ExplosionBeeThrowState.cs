/*
 * Throw phase of the hive: it jumps in one arc to the target, faster and higher with distance,
 * hides the thrown sprite near landing, and moves to the explode state when the jump ends.
 */
using UnityEngine;
using DG.Tweening;
[System.Serializable]
public class ExplosionBeeThrowState : FSMState
{
    [System.NonSerialized]
    public BeeHiveController parent;
    Transform itemTrans;

    public override void OnEnter(object userData)
    {
        parent.beeHiveItem.throwSFX.Play();
        Vector3 position = (Vector3)userData;
        itemTrans = parent.transform;
        Vector3 posTarget = new Vector3(position.x, position.y, 0);
        float distance = Vector3.Distance(itemTrans.position, posTarget);
        // For a 6 unit throw, the duration is 6 / 15 = 0.4 seconds and the arc height is 6 / 3 =
        // 2.
        float timeTrolley = distance / 15;
        float powerThrow = distance / 3;
        itemTrans.DOJump(posTarget, powerThrow, 1, timeTrolley).OnUpdate(() =>
        {
            if (Vector3.Distance(itemTrans.position, posTarget) <= 0.5f)
            {
                parent.throwObject.gameObject.SetActive(false);
            }
        }).OnComplete(() => {
            parent.GoToState(parent.explodeState);
        });
        base.OnEnter(userData);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
