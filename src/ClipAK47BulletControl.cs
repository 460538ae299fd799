/*
 * Sizes the AK47 ammo bars at 14 units of width per round. With a clip of 30 and 12 rounds left,
 * the full bar is 420 wide and the current bar 168.
 */
using UnityEngine;

public class ClipAK47BulletControl : ClipBulletControl {

	public override void Setup ()
	{
		fullBullet.sizeDelta = new Vector3 (14 * weaponBehaviour.clipSize, fullBullet.sizeDelta.y);
		currentBullet.sizeDelta = new Vector3 (14 * weaponBehaviour.bulletsInMagazine, currentBullet.sizeDelta.y);
		base.Setup ();
	}
	public override void UdateBullet ()
	{
		currentBullet.sizeDelta = new Vector3 (14 * weaponBehaviour.bulletsInMagazine, currentBullet.sizeDelta.y, 0);
		base.UdateBullet ();
	}
}
