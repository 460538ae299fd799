using UnityEngine;

/// <summary>
/// One live object per type, reached through the static <c>instance</c>: it is set in Awake (the newest object wins)
/// and reads as null when there is none or that object has been destroyed.
/// </summary>
public class SingletonMono<T> : CachedMonoBehaviour where T : SingletonMono<T>
{
    private static T current;

    public static T instance
    {
        get { return current == null ? null : current; }
    }

    protected virtual void Awake()
    {
        current = (T)this;
    }
}
