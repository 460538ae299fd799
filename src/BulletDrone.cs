/*
 * Lobs a drone shot in a jump arc to a point left of and below its spawn and damages a living
 * player on arrival. It then shows the explosion, pauses the arc, and deactivates after 0.5
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

public class BulletDrone : BulletControl
{
	private bool isExplosion;

	public GameObject goBullet;

	public GameObject goExplosion;

	private Sequence seq;

	private Vector3 posTargert;

	private Transform trans;

	public override void Settup(ref Vector3 right, Vector3 _hitPosition, float _damage)
	{
		isExplosion = false;
		goBullet.SetActive(true);
		goExplosion.SetActive(false);
		trans = base.transform;
		base.Settup(ref right, _hitPosition, _damage);
		// Higher spawns land further left: from (5, 3) the target x is 5 - 5 = 0, a 5-unit gap
		// that gives an arc height of 2.5 and about 1.7 seconds.
		posTargert = new Vector3(trans.position.x - (2f + trans.position.y), hitPosition.y - 1f, 0f);
		float distanceX = trans.position.x - posTargert.x;
		seq = trans.DOJump(posTargert, distanceX / 2f, 1, distanceX / 3f).SetEase(Ease.Linear);
	}

	public override void Update()
	{
		if (Vector3.Distance(trans.position, posTargert) <= 1f && !isExplosion)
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
}
