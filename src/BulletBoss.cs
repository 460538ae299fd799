/*
 * Throws a boss projectile in a jump arc at a random point in a fixed area and damages a living
 * player when it arrives, while a tap detonates it early with no damage. Both paths go through
 * OnExplosive, which pauses the jump and deactivates the object after 0.5 seconds, and isExplosion
 * keeps either from running twice.
 */
using DG.Tweening;
using UnityEngine;

public class BulletBoss : BulletControl
{
	private bool isExplosion;

	private bool isTap;

	public GameObject goBullet;

	public GameObject goExplosion;

	private Sequence seq;

	private Tween tween;

	private Vector3 posTarget;

	public override void Settup(ref Vector3 right, Vector3 _hitPosition, float _damage)
	{
		isExplosion = false;
		isTap = false;
		goBullet.SetActive(true);
		goExplosion.SetActive(false);
		base.Settup(ref right, _hitPosition, _damage);
		posTarget = new Vector3(Random.Range(-6.2f, -3.8f), Random.Range(-2.8f, 0.2f));
		float distanceX = base.transform.position.x - posTarget.x;
		// Arc height is a third of the horizontal gap and duration a sixth: from x 9 to x -5 the
		// gap is 14, giving a height of about 4.7 and about 2.3 seconds.
		seq = base.transform.DOJump(posTarget, distanceX / 3f, 1, distanceX / 6f).SetEase(Ease.Linear);
	}

	public override void Update()
	{
		if (isTap && !isExplosion)
		{
			OnExplosive();
		}
		if (Vector3.Distance(base.transform.position, posTarget) <= 1f && !isExplosion)
		{
			if (PlayerControl.instance.health > 0f)
			{
				PlayerControl.instance.PlayerGetHit(damage);
			}
			OnExplosive();
		}
	}

	private void OnExplosive()
	{
		isExplosion = true;
		goBullet.SetActive(false);
		goExplosion.SetActive(true);
		seq.Pause();
		Invoke("DisActive", 0.5f);
	}

	private void DisActive()
	{
		base.gameObject.SetActive(false);
	}

	public void OnTap()
	{
		isTap = true;
	}
}
