/*
 * Sizes the ammo bars with the per-round width xSize set on the object. With xSize 10, a clip of
 * 12 and 5 rounds left, the widths are 120 and 50.
 */
using UnityEngine;

public class ClipNormalBulletControl : ClipBulletControl {

	public override void Setup ()
	{
		fullBullet.sizeDelta = new Vector3 (xSize * weaponBehaviour.clipSize, fullBullet.sizeDelta.y);
		currentBullet.sizeDelta = new Vector3 (xSize * weaponBehaviour.bulletsInMagazine, currentBullet.sizeDelta.y);
		base.Setup ();
	}
	public override void UdateBullet ()
	{
		currentBullet.sizeDelta = new Vector3 (xSize * weaponBehaviour.bulletsInMagazine, currentBullet.sizeDelta.y, 0);
		base.UdateBullet ();
	}
}
