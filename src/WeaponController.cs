/*
 * Builds the player's loadout from saved gun data and switches between guns. Setup instantiates
 * each saved gun from Resources under the weapon hold, copies its stats from the weapon config at
 * the saved upgrade levels, and gives it a cloned clip display and a change-gun button. It then
 * hides the gun and finally shows the first one without animation. ChangeToDefaultGun falls back
 * to that first gun.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	[System.NonSerialized]
	public WeaponBehaviour currentWeapon;

	[System.NonSerialized]
	public List<WeaponBehaviour> lsWeapon = new List<WeaponBehaviour>();

	[System.NonSerialized]
	public List<ButtonChangeGun> listButtonChangeGun = new List<ButtonChangeGun>();

	public void Setup()
	{
		for (int i = 0; i < SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent.Count; i++)
		{
			int id = SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].id;
			ConfigWeaponRecord record = ConfigManager.configWeapon.GetRecord(id);
			GameObject weaponObject = Object.Instantiate(Resources.Load("Ingame/Weapons/" + record.name)) as GameObject;
			weaponObject.transform.SetParent(PlayerControl.instance.weaponHold, false);
			// The prefab needs a child named Gun carrying a WeaponBehaviour; if Find returns null,
			// the GetComponent call throws.
			WeaponBehaviour weapon = weaponObject.transform.Find("Gun").GetComponent<WeaponBehaviour>();
			lsWeapon.Add(weapon);
			// Clones the clip display and links it both ways with the weapon, replacing the
			// weapon's earlier clip reference.
			GameObject clip = Object.Instantiate(weapon.clipBullet.gameObject);
			clip.GetComponent<ClipBulletControl>().weaponBehaviour = weapon;
			weapon.clipBullet = clip.GetComponent<ClipBulletControl>();
			clip.SetActive(false);
			weapon.weaponID = id;
			weapon.critRate = record.critRate;
			weapon.fillRate = record.fillRate;
			weapon.timeReload = record.timeReload;
			weapon.bulletSpeed = record.bulletSpeed;
			weapon.radiusEffect = record.radiusEffect;
			weapon.timeEffect = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_damage].timeEffect;
			weapon.currentDamage = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_damage].damage;
			weapon.currentDamageEffect = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_damage].damageEffect;
			weapon.totalBullets = SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].totalCurrentBullets;
			// Clip size sums upgrade entries 1 through the saved level and skips entry 0: at level
			// 2 it is entry 1 plus entry 2, and at level 0 it stays 0.
			for (int j = 1; j <= SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_numberOfBullets; j++)
			{
				weapon.clipSize += record.GetCostToUpgradeClipSize()[j].clipSize;
			}
			weapon.weaponName = record.name;
			// The magazine starts with the smaller of total and clipSize; canReload is set only
			// when the total fills a whole clip.
			if (weapon.totalBullets < weapon.clipSize)
			{
				weapon.bulletsInMagazine = weapon.totalBullets;
			}
			else
			{
				weapon.bulletsInMagazine = weapon.clipSize;
				weapon.canReload = true;
			}
			clip.GetComponent<ClipBulletControl>().Setup();
			GameObject buttonObject = Object.Instantiate(Resources.Load("InGame/ButtonChangeGun", typeof(GameObject))) as GameObject;
			buttonObject.transform.SetParent(SingletonMono<IngameUi>.instance.groupChangeGunTrans, false);
			ButtonChangeGun buttonChangeGun = buttonObject.GetComponent<ButtonChangeGun>();
			buttonChangeGun.SetWeapon(weapon);
			buttonChangeGun.Setup();
			listButtonChangeGun.Add(buttonChangeGun);
			weapon.weaponButton = buttonChangeGun;
			weapon.gameObject.SetActive(false);
		}
		// With no saved guns the button list is empty and indexing element 0 throws.
		ChangeGun(listButtonChangeGun[0], false);
	}

	public void Shoot(Vector3 pos, bool isFire)
	{
		currentWeapon.OnFire(pos, isFire);
	}

	public void ChangeGun(ButtonChangeGun _changeGunBtn, bool isUseAnimation = true)
	{
		// Stops and hides the outgoing gun and its clip so it does not keep firing or reloading.
		if (currentWeapon != null)
		{
			currentWeapon.isFire = false;
			currentWeapon.isReloading = false;
			currentWeapon.gameObject.SetActive(false);
			currentWeapon.clipBullet.gameObject.SetActive(false);
		}
		foreach (ButtonChangeGun changeGunButton in listButtonChangeGun)
		{
			if (changeGunButton == _changeGunBtn)
			{
				changeGunButton.ActiveGun();
			}
			else
			{
				changeGunButton.DeactiveGun();
			}
		}
		// Shows and resets whatever currentWeapon refers to once the buttons are updated, then has
		// the player swap its gun image.
		currentWeapon.gameObject.SetActive(true);
		currentWeapon.clipBullet.gameObject.SetActive(true);
		currentWeapon.isFire = false;
		currentWeapon.isReloading = false;
		PlayerControl.instance.ChangeGun(currentWeapon.nameImagegun, isUseAnimation);
	}

	public void ChangeToDefaultGun()
	{
		ChangeGun(listButtonChangeGun[0]);
	}
}
