using System;

/// <summary>A state of an <see cref="FSMSystem"/>; the system calls these while the state is current.</summary>
[Serializable]
public class FSMState
{
    public virtual void OnEnter() { }

    public virtual void OnEnter(object data) { }

    public virtual void OnUpdate() { }

    public virtual void OnFixedUpdate() { }

    public virtual void OnExit() { }
}
