/*
 * Base enemy projectile: Settup stores the target and damage and aims the transform's right axis,
 * and Update deactivates it within 1 unit of the target.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour
{
	public Vector3 hitPosition;

	public float damage;

	public virtual void Settup(ref Vector3 right, Vector3 _hitPosition, float _damage)
	{
		hitPosition = _hitPosition;
		base.transform.right = right;
		damage = _damage;
	}

	public virtual void Update()
	{
		if (Vector3.Distance(base.transform.position, hitPosition) <= 1f)
		{
			base.gameObject.SetActive(false);
		}
	}
}
