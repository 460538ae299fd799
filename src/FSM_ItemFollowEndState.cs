/*
 * Drops a carried icon onto the player area and makes it visible again.
 */
using DG.Tweening;
using UnityEngine;
using System;

[Serializable]
public class FSM_ItemFollowEndState : FSMState
{
    [NonSerialized]
    public ItemFollowMagnetControl parent;

    private Transform itemTrans;

    public override void OnEnter()
    {
        parent.itemImage.color = Color.white;

        itemTrans = parent.transform;

        float x = itemTrans.position.x;
        float y = itemTrans.position.y;

        // SetParent keeps the world position by default, so the tween starts from where the icon
        // was.
        itemTrans.SetParent(SingletonMono<ScenceConfig>.instance.posPlayer);

        // Example: an icon at (8, 0.5) gets a random y from -3 to -1, which is then clamped to at
        // most -1.8, while x is clamped to 6. It lands at x 6 with y between -3 and -1.8 after 0.5
        // seconds.
        if (y > -1.8f)
        {
            y = UnityEngine.Random.Range(-3f, -1f);
        }
        y = Mathf.Clamp(y, -3.5f, -1.8f);
        x = Mathf.Clamp(x, -1.5f, 6f);
        Vector3 pos = new Vector3(x, y, itemTrans.position.z);

        itemTrans.DOMove(pos, .5f);

        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
