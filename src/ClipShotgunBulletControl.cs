/*
 * Sizes the shotgun ammo bars at 32 units per round. With a clip of 8 and 3 rounds left, the
 * widths are 256 and 96, and UdateBullet resizes only the current bar.
 */
using UnityEngine;


public class ClipShotgunBulletControl : ClipBulletControl {

	public override void Setup()
	{
		fullBullet.sizeDelta = new Vector3 (32 * weaponBehaviour.clipSize, fullBullet.sizeDelta.y);
		currentBullet.sizeDelta = new Vector3 (32 * weaponBehaviour.bulletsInMagazine, currentBullet.sizeDelta.y);
		base.Setup ();
	}
	public override void UdateBullet ()
	{
		currentBullet.sizeDelta = new Vector3 (32 * weaponBehaviour.bulletsInMagazine, currentBullet.sizeDelta.y,0);
		base.UdateBullet ();
	}
}
