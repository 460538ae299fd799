using UnityEngine;

/// <summary>A MonoBehaviour that keeps its Transform in <c>transform_</c>.</summary>
public class CachedMonoBehaviour : MonoBehaviour
{
    private Transform cachedTransform;

    public Transform transform_
    {
        get
        {
            if (cachedTransform == null) cachedTransform = transform;
            return cachedTransform;
        }
    }
}
