using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A finite state machine on a MonoBehaviour. The current state is ticked (OnUpdate, OnFixedUpdate) only while
/// <c>isStart</c> is true; the states themselves set it on enter and clear it on exit.
/// </summary>
public class FSMSystem : MonoBehaviour
{
    public bool isStart;
    private List<FSMState> states = new List<FSMState>();

    public FSMState CurrentState { get; private set; }
    public FSMState PreviousState { get; private set; }

    public void AddState(FSMState state)
    {
        if (state != null && !states.Contains(state)) states.Add(state);
    }

    /// <summary>Leaves the current state (even when it is the same one) and enters the new one.</summary>
    public void GoToState(FSMState state)
    {
        if (ChangeTo(state)) state.OnEnter();
    }

    public void GoToState(FSMState state, object data)
    {
        if (ChangeTo(state)) state.OnEnter(data);
    }

    private bool ChangeTo(FSMState state)
    {
        if (state == null) return false;
        PreviousState = CurrentState;
        if (CurrentState != null) CurrentState.OnExit();
        CurrentState = state;
        return true;
    }

    public virtual void UpdateSystem()
    {
        if (isStart && CurrentState != null) CurrentState.OnUpdate();
    }

    public virtual void LateUpdateSystem() { }

    protected virtual void Update()
    {
        UpdateSystem();
    }

    protected virtual void FixedUpdate()
    {
        if (isStart && CurrentState != null) CurrentState.OnFixedUpdate();
    }

    protected virtual void LateUpdate()
    {
        LateUpdateSystem();
    }
}
