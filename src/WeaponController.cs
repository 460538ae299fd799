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
			GameObject gameObject = Object.Instantiate(Resources.Load("Ingame/Weapons/" + record.name)) as GameObject;
			gameObject.transform.SetParent(PlayerControl.instance.weaponHold, false);
			WeaponBehaviour component = gameObject.transform.Find("Gun").GetComponent<WeaponBehaviour>();
			lsWeapon.Add(component);
			GameObject bullet = Object.Instantiate(component.clipBullet.gameObject);
			bullet.GetComponent<ClipBulletControl>().weaponBehaviour = component;
			component.clipBullet = bullet.GetComponent<ClipBulletControl>();
			bullet.SetActive(false);
			component.weaponID = id;
			component.critRate = record.critRate;
			component.fillRate = record.fillRate;
			component.timeReload = record.timeReload;
			component.bulletSpeed = record.bulletSpeed;
			component.radiusEffect = record.radiusEffect;
			component.timeEffect = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_damage].timeEffect;
			component.currentDamage = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_damage].damage;
			component.currentDamageEffect = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_damage].damageEffect;
			component.totalBullets = SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].totalCurrentBullets;
			for (int j = 1; j <= SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].level_numberOfBullets; j++)
			{
				component.clipSize += record.GetCostToUpgradeClipSize()[j].clipSize;
			}
			component.weaponName = record.name;
			if (component.totalBullets < component.clipSize)
			{
				component.bulletsInMagazine = component.totalBullets;
			}
			else
			{
				component.bulletsInMagazine = component.clipSize;
				component.canReload = true;
			}
			bullet.GetComponent<ClipBulletControl>().Setup();
			GameObject gameObject2 = Object.Instantiate(Resources.Load("InGame/ButtonChangeGun", typeof(GameObject))) as GameObject;
			gameObject2.transform.SetParent(SingletonMono<IngameUi>.instance.groupChangeGunTrans, false);
			ButtonChangeGun buttonChangeGun = gameObject2.GetComponent<ButtonChangeGun>();
			buttonChangeGun.SetWeapon(component);
			buttonChangeGun.Setup();
			listButtonChangeGun.Add(buttonChangeGun);
			component.weaponButton = buttonChangeGun;
			component.gameObject.SetActive(false);
		}
		ChangeGun(listButtonChangeGun[0], false);
	}

	public void Shoot(Vector3 pos, bool isFire)
	{
		currentWeapon.OnFire(pos, isFire);
	}

	public void ChangeGun(ButtonChangeGun _changeGunBtn, bool isUseAnimation = true)
	{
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
