/*
 * State machine for one bee swarm, holding the damage and the remaining lifetime that its idle,
 * move, action and leave states read and count down.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeeController : FSMSystem
{
    public ExplosionBeeMoveState moveState;
    public ExplosionBeeActionState actionState;
    public ExplosionBeeLeaveState leaveState;
    public ExplosionBeeIdleState idleState;
	public AudioSource beeEffect;
    [System.NonSerialized]
    public float damage, timeLeft;

    void Awake()
    {
        AddState(idleState); idleState.parent = this;
        AddState(moveState); moveState.parent = this;
        AddState(actionState); actionState.parent = this;
        AddState(leaveState); leaveState.parent = this;
    }
    public void Setup(List<Collider2D> _listEnemy, float _timeLeft, float _damage)
    {
		beeEffect.Play();
        damage = _damage;
        timeLeft = _timeLeft;
        // With an empty list the swarm starts idle and searches on its own; otherwise it flies at
        // one enemy picked at random, for example index 2 out of 5 colliders.
        if (_listEnemy.Count <= 0)
        {
            GoToState(idleState);
        }
        else
        {
            int ran = Random.Range(0, _listEnemy.Count);
            Collider2D c = _listEnemy[ran];

            GoToState(moveState, c);
        }
            
    }
}
