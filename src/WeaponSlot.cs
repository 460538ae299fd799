/*
 * Weapon inventory slot: removing plays the tap sound, unequips its gun through UnEquipWeapon with
 * 1, then refreshes the weapon tab and the weapon inventory.
 */
using UnityEngine;

public class WeaponSlot : Slot
{
    public GameObject xGO;

    public override void TapRemoveItem()
    {
        base.TapRemoveItem();
        SingletonMono<DataController>.instance.UnEquipWeapon(itemId, 1,
            () =>
            {
                shopControl.center.weaponTab.CheckWeapon();
                shopControl.right.weaponInventory.SetupInventoryWeapon();
            });
    }
}
