/*
 * Player projectile that stores its target, speed and weapon, aims its right axis along the given
 * direction, and deactivates itself within 1.5 units of the target.
 */
using UnityEngine;

public class BulletPlayer : MonoBehaviour
{
	private WeaponBehaviour weapon;

	private Transform trans;

	private Vector3 hitPosition;

	public float speed = 1000f;

	private float force = 3000f;

	public void Settup(Vector3 right, float sp, WeaponBehaviour weapon_, Vector3 _hitPosition)
	{
		hitPosition = _hitPosition;
		speed = sp;
		weapon = weapon_;
		base.transform.right = right;
	}

	private void Update()
	{
		if (Vector3.Distance(base.transform.position, hitPosition) <= 1.5f)
		{
			base.gameObject.SetActive(false);
		}
	}
}
