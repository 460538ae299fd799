/*
 * Drives one gas item through throw and explode states registered in Awake. SetParent supplies the
 * weapon that both states read, and Setup starts the throw toward the target.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using System;

public class GasControl : FSMSystem
{
    [NonSerialized]
    public GasBehaviour gasItem;

    public Transform eplosiveImpact;
    public Transform throwObject;

    // List FSMState
    public ExplosionGasExplodeState explodeState;
    public ExplosionGasThrowState throwState;

    private void Awake()
    {
        AddState(throwState);
        throwState.parent = this;

        AddState(explodeState);
        explodeState.parent = this;
    }

    public void SetParent(GasBehaviour _gasItem)
    {
        gasItem = _gasItem;
    }

    public void Setup(Vector3 _posTarget)
    {
        GoToState(throwState, _posTarget);
    }
}
