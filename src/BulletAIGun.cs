/*
 * Swaps a bullet for its explosion once it nears its hit point, stops its Rigidbody2D, and
 * deactivates the object half a second later; Settup resets the visuals for reuse.
 */
using UnityEngine;

public class BulletAIGun : BulletControl
{
	public bool isExplosion;

	public GameObject goBullet;

	public GameObject goExplosion;

	public override void Settup(ref Vector3 right, Vector3 _hitPosition, float _damage)
	{
		goBullet.SetActive(true);
		goExplosion.SetActive(false);
		isExplosion = false;
		base.Settup(ref right, _hitPosition, _damage);
	}

	public override void Update()
	{
		// The threshold is 1 divided by the root's distance to hitPosition: at 0.5 units away it
		// is 2.
		if (Vector3.Distance(goExplosion.transform.position, hitPosition) <= 1f / Vector3.Distance(base.transform.position, hitPosition) && !isExplosion)
		{
			isExplosion = true;
			goBullet.SetActive(false);
			goExplosion.SetActive(true);
			GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			Invoke("DisActive", 0.5f);
		}
	}

	private void DisActive()
	{
		base.gameObject.SetActive(false);
	}
}
