/*
 * Base class for the HUD ammo bars. Subclasses size their bars from the weapon's magazine, then
 * call Setup, which parents the bar under the HUD clip holder and zeroes its local position.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ClipBulletControl : MonoBehaviour {

	public WeaponBehaviour weaponBehaviour;
	public RectTransform currentBullet;
	public RectTransform fullBullet;
	public float xSize;
	void Awake()
	{

	}
	public virtual void Setup()
	{
		transform.SetParent (SingletonMono<IngameUi>.instance.clipsBulletHold, false);
		transform.localPosition = new Vector3 (0, 0);
	}
	public virtual void UdateBullet(){		
	}
}
