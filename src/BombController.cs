/*
 * Runs one bomb through its states. Awake registers the move and explode states and links each
 * back to this controller. SetParent records the owning weapon that both states read, and Setup
 * starts the move state with the target.
 */
using UnityEngine;
using PathologicalGames;
using System;
using DG.Tweening;

public class BombController : FSMSystem
{
    [NonSerialized]
    public BombBehaviour bombItem;

    public ExplosionBombExplodeState bombExplodeState;
    public ExplosionBombMoveState bombMoveState;

    public Transform eplosiveImpact;
    public Transform throwObject;


    private void Awake()
    {
        AddState(bombMoveState);
        bombMoveState.parent = this;

        AddState(bombExplodeState);
        bombExplodeState.parent = this;
    }

    public void SetParent(BombBehaviour _bombitem)
    {
        bombItem = _bombitem;
    }

    void Start()
    {

    }

    public void Setup(Vector3 _posTarget)
    {
        GoToState(bombMoveState, _posTarget);
    }

}
