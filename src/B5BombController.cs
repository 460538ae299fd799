/*
 * State machine for one dropped bomb: Awake registers the fall and explode states and links each
 * back to this controller, SetParent supplies the owning weapon, and Setup starts the fall.
 */
using UnityEngine;
using DG.Tweening;

public class B5BombController : FSMSystem
{
    [System.NonSerialized]
    public B5BombBehaviour b5BombItem;

    public ExplosionB5BombFallState fallState;
    public ExplosionB5BombExplodeState explodeState;

    public GameObject fallTrans;
    public GameObject explodeTrans;
    public Renderer render;

    void Awake()
    {
        AddState(fallState); fallState.parent = this;
        AddState(explodeState); explodeState.parent = this;
    }
    void Start()
    {

    }

    public void SetParent(B5BombBehaviour _b5BombItem)
    {
        b5BombItem = _b5BombItem;
    }

    public void Setup()
    {
        GoToState(fallState);
    }

}
