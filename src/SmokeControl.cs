/*
 * Hides the smoke object when it comes within 1 unit of the hit position from Settup, or after 1.5
 * s, whichever comes first.
 */
using UnityEngine;

public class SmokeControl : MonoBehaviour
{
    private Vector3 hitPosition;

    public void Settup(Vector3 _hitPosition)
    {
        hitPosition = _hitPosition;
        Invoke("DisActive", 1.5f);
    }

    private void Update()
    {
        if (Vector3.Distance(transform.position, hitPosition) <= 1f)
        {
            DisActive();
        }
    }

    private void DisActive()
    {
        gameObject.SetActive(false);
    }
}
