/*
 * Starts a poison effect: Setup plays its sound, stores the per-tick damage and duration, and
 * enters the action state with the target collider. The state then counts timeEffect down to zero.
 */
using UnityEngine;

public class ToxicEffectControl : FSMSystem {
    public ToxicEffectActionState actionState;

    public ParticleSystem particle;

    [System.NonSerialized]
    public float damage;
    [System.NonSerialized]
    public float timeEffect;

    public AudioSource toxicSfx;

    private void Awake() {
        AddState(actionState);
        actionState.parent = this;
    }

    public void Setup(Collider2D _coll, float _damage, float _timeEffect) {
        toxicSfx.Play();
        damage = _damage;
        timeEffect = _timeEffect;
        GoToState(actionState, _coll);
    }
}
