/*
 * Fall phase: the bomb tweens to y -2.9 in half a second, hides its falling sprite once it is
 * within 0.5 of y -2.55, and hands over to the explode state when the tween ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

[System.Serializable]
public class ExplosionB5BombFallState : FSMState
{
    [System.NonSerialized]
    public B5BombController parent;
    public override void OnEnter()
    {
        parent.b5BombItem.throwSFX.Play();
        thisTransform = parent.transform;
        thisTransform.DOMove(new Vector3(0, -2.9f, 0), 0.5f).OnUpdate(() =>
        {
            if (Vector2.Distance(thisTransform.position, new Vector2(0, -2.55f)) <= 0.5f)
            {
                parent.fallTrans.SetActive(false);
            }
        }).OnComplete(() =>
        {
            parent.GoToState(parent.explodeState);
        });
        base.OnEnter();
    }
    Transform thisTransform;
    public override void OnExit()
    {
        base.OnExit();
    }
}
