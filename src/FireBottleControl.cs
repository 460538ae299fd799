/*
 * Drives one fire bottle. Awake registers the throw and explode states and points each at this
 * controller. SetParent must be called before Setup, because both states read fireBottleItem, and
 * Setup begins the throw.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using System;

public class FireBottleControl : FSMSystem
{
    [NonSerialized]
    public FireBottleBehaviour fireBottleItem;

    public Transform eplosiveImpact;
    public Transform throwObject;

    // List FSMState
    public ExplosionFireBottleExplodeState explodeState;
    public ExplosionFireBottleThrowState throwState;

    private void Awake()
    {
        AddState(throwState);
        throwState.parent = this;

        AddState(explodeState);
        explodeState.parent = this;
    }

    public void SetParent(FireBottleBehaviour _fireBottleItem)
    {
        fireBottleItem = _fireBottleItem;
    }

    public void Setup(Vector3 _posTarget)
    {
        GoToState(throwState, _posTarget);
    }
}
