/*
 * Links a pooled light-shock object to its behaviour and starts its single action state at a
 * clamped target.
 */
using UnityEngine;

public class LightShockController : FSMSystem {
    [System.NonSerialized]
    public LightShockBehaviour lightShockItem;

    public ExplosionLightShockActionState actionState;

    private void Awake() {
        AddState(actionState);
        actionState.parent = this;
    }

    public void SetParent(LightShockBehaviour _lightShockItem) {
        lightShockItem = _lightShockItem;
    }

    public void Setup(Vector3 _posTarget) {
        Vector3 posTarget;

        // Heights outside -3.6 to -1.85 become -2.55: y -1 becomes -2.55, while y -3 is kept.
        if (_posTarget.y > -1.85f || _posTarget.y < -3.6f) {
            posTarget = new Vector2(_posTarget.x, -2.55f);
        } else {
            posTarget = _posTarget;
        }

        GoToState(actionState, posTarget);
    }
}
