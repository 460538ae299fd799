/*
 * Shows energy ammo by sliding the current bar left rather than resizing it. Setup places it at
 * once, and UdateBullet tweens it over 0.2 s from its present x to the new offset.
 */
using UnityEngine;
using DG.Tweening;


using UnityEngine.UI;

public class ClipEnergyBulletControl : ClipBulletControl {

	private float posStart;
	private RectTransform rect;
	public override void Setup ()
	{
		// Runs first so that the fixed x of 207.5 set below replaces the zero position the base
		// class applies.
		base.Setup ();
		rect = GetComponent<RectTransform> ();
		rect.localPosition = new Vector2 (207.5f, rect.localPosition.y);
		// The offset is -385 times the fraction of the clip that is spent. A clip of 10 with 4
		// left gives -231; a full clip gives 0 and an empty one -385.
		posStart = 0 - 385f * (weaponBehaviour.clipSize - weaponBehaviour.bulletsInMagazine) / weaponBehaviour.clipSize;
		currentBullet.localPosition = new Vector2 (posStart, currentBullet.localPosition.y);
	}
	public override void UdateBullet ()
	{
		float barX = currentBullet.localPosition.x;
		var posEnd = 0 - 385f * (weaponBehaviour.clipSize - weaponBehaviour.bulletsInMagazine) / weaponBehaviour.clipSize;
		DOTween.To (delegate {
			return barX;	
			}, delegate(float x) {
				barX = x;
			}, posEnd, 0.2f)
			.OnUpdate(delegate{
				currentBullet.localPosition = new Vector2(barX, currentBullet.localPosition.y);
				});
		base.UdateBullet ();
	}

}
