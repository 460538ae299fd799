/*
 * Links a pooled time-freeze object to its behaviour and, on Setup, enters its only state, which
 * needs timeFreezeItem already set by SetParent.
 */
using UnityEngine;

public class TimeFreezeController : FSMSystem {
    [System.NonSerialized]
    public TimeFreezeBehaviour timeFreezeItem;
    public ExplosionTimeFreezeUsedState freezeUsedState;

    private void Awake() {
        AddState(freezeUsedState);
        freezeUsedState.parent = this;
    }

    public void SetParent(TimeFreezeBehaviour _timeFreezeBehaviour) {
        timeFreezeItem = _timeFreezeBehaviour;
    }

    public void Setup() {
        GoToState(freezeUsedState);
    }
}
