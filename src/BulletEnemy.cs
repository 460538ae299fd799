/*
 * Aims an enemy shot at a random point in a fixed area and explodes it within 1 unit of that
 * point. It then stops the Rigidbody2D and deactivates the object after 0.5 seconds.
 */
using UnityEngine;

public class BulletEnemy : BulletControl
{
	public bool isExplosion;

	public GameObject goBullet;

	public GameObject goExplosion;

	private Vector3 posTarget;

	private Transform trans;

	public override void Settup(ref Vector3 right, Vector3 _hitPosition, float _damage)
	{
		trans = base.transform;
		goBullet.SetActive(true);
		goExplosion.SetActive(false);
		isExplosion = false;
		posTarget = new Vector3(Random.Range(-6.2f, -3.8f), Random.Range(-2.8f, 0.2f));
		// The normalized aim is written back through ref, so the caller receives the direction
		// chosen here rather than the one it passed.
		right = posTarget - trans.position;
		right.Normalize();
		trans.right = right;
	}

	public override void Update()
	{
		if (Vector3.Distance(goExplosion.transform.position, posTarget) <= 1f && !isExplosion)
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
