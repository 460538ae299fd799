/*
 * Handles a weapon ammo pickup. Setup finds the player's weapon whose weaponID equals the item id,
 * and Collect aims the fly-to target at that weapon's button. On arrival AddValue adds the ammo,
 * capped at the weapon's maxBullets, to the mission magazine if one exists or else to the saved
 * gun data. UpdateValue then reports the added amount to the weapon.
 */
using UnityEngine;

public class WeaponItemControl : ItemController
{
    private WeaponBehaviour weapon;

    public override void Setup(int value_, int id_, string name_, Sprite _itemImage)
    {
        base.Setup(value_, id_, name_, _itemImage);
        weapon = PlayerControl.instance.weaponController.lsWeapon.Find((WeaponBehaviour _weapon) =>
        {
            return _weapon.weaponID == id;
        });
    }

    public override void Collect()
    {
        targetTrans = weapon.weaponButton.transform;

        // Converts the button's position to a world point on the in-game UI rect; target must be
        // set here before base.Collect starts the tween toward it.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, targetTrans.position, cam, out target);

        base.Collect();
    }
    public override void AddValue()
    {
        int total = 0;

        if (SingletonMono<ControlMissionManager>.instance.mag != null)
        {
            total = value + SingletonMono<ControlMissionManager>.instance.mag.dicGun[id];
        }
        else
        {
            total = value + SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent.Find((GunData gun) =>
            {
                return gun.id == id;
            }).totalCurrentBullets;
        }

        // value is trimmed so the total lands exactly on maxBullets; e.g. with max 100, 90 held
        // and a value of 25, the total is 115 and value becomes 10. UpdateValue then reports that
        // trimmed amount.
        if (total > ConfigManager.configWeapon.GetRecord(id).maxBullets)
        {
            value = value - (total - ConfigManager.configWeapon.GetRecord(id).maxBullets);
        }

        if (SingletonMono<ControlMissionManager>.instance.mag != null)
        {
            SingletonMono<ControlMissionManager>.instance.mag.dicGun[id] += value;
        }
        else
        {
            SingletonMono<DataController>.instance.UpdateBullet(id, value);
        }
        base.AddValue();
    }

    public override void UpdateValue()
    {
        weapon.UpdateBulletDrop(value);
        base.UpdateValue();
    }
}
