/*
 * State machine for one icon of an item the drone carries: it follows, then idles on the drone,
 * then ends when dropped near the player. Awake registers the states; Setup must run after Awake,
 * which Instantiate runs immediately for an active object.
 */
using DG.Tweening;
using UnityEngine;
using System;

public class ItemFollowMagnetControl : FSMSystem
{
    public SpriteRenderer itemImage;

    [NonSerialized]
    public Transform magnetHoldTrans;

    public FSM_ItemFollowState followState;
    public FSM_ItemFollowIdleState idleState;
    public FSM_ItemFollowEndState endState;

    private void Awake()
    {
        AddState(followState);
        followState.parent = this;
        AddState(idleState);
        idleState.parent = this;
        AddState(endState);
        endState.parent = this;
    }

    public void Setup(Sprite _itemSprite, Transform _magnetHoldTrans)
    {
        itemImage.sprite = _itemSprite;
        magnetHoldTrans = _magnetHoldTrans;

        // Every icon starts in the follow state.
        GoToState(followState);
    }
}
