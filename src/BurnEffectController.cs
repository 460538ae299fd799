/*
 * Holds the damage and duration for one burn effect. Setup starts the sound, stores both values
 * and enters the action state with the enemy collider; the action state then counts timeEffect
 * down.
 */
using UnityEngine;
using System;

public class BurnEffectController : FSMSystem
{
    public BurnEffectActionState actionState;
    public ParticleSystem particle;

    [NonSerialized]
    public float damage;
    [NonSerialized]
    public float timeEffect;
    

    void Awake()
    {
        AddState(actionState);
        actionState.parent = this;
    }

    public void Setup(Collider2D _coll, float _damage, float _timeEffect)
    {
        burnSfx.Play();
        damage = _damage;
        timeEffect = _timeEffect;
        GoToState(actionState, _coll);
    }

    public AudioSource burnSfx;
}
