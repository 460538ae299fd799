/*
 * Displays a weapon reward from the daily gift, loading its weapon record and sprite by id, then
 * lets the base class animate it and grant the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyGiftWeapon : DailyGiftItemController
{
    public Image weaponItem;
    ConfigWeaponRecord configWeapon;

    public override void Setup(int _amount, Vector3 _posInstantiate,  int idConfig, bool isEnoughDay)
    {
        configWeapon = ConfigManager.configWeapon.GetRecord(idConfig);
        weaponItem.sprite = Resources.Load<Sprite>("image/Weapon/" + configWeapon.name);
        // configWeapon must be set before this call, which triggers AddValue.
        base.Setup(_amount, _posInstantiate, idConfig, isEnoughDay);
    }

    public override void AddValue()
    {
        SingletonMono<DataController>.instance.BuyBulletWeapon(configWeapon.id, null);
        base.AddValue();
    } 
}
