/*
 * Holds a toxic projectile's two states, throw then explode, and wires each one to this controller
 * in Awake. Setup must follow SetParent, because the throw state reads toxicItem on entry.
 */
using UnityEngine;

public class ToxicControl : FSMSystem {
    [System.NonSerialized]
    public ToxicBehaviour toxicItem;
    public Transform eplosiveImpact;
    public Transform throwObject;
    public ExplosionToxicThrowState throwState;
    public ExplosionToxicExplodeState explodeState;

    private void Awake() {
        AddState(throwState);
        throwState.parent = this;
        AddState(explodeState);
        explodeState.parent = this;
    }

    public void SetParent(ToxicBehaviour _toxicItem) {
        toxicItem = _toxicItem;
    }

    public void Setup(Vector3 _posTarget) {
        GoToState(throwState, _posTarget);
    }
}
