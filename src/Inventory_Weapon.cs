/*
 * Fills the right-hand weapon inventory from the player's current gun list, showing each gun's
 * sprite and total current bullets. The first call spawns three slot objects and caches their
 * WeaponSlot components, and later calls reuse them. Slot 0 is kept non-removable, with its remove
 * button disabled and its xGO hidden. Slots 1 and 2 become removable when filled.
 * ShowInventoryWeapon hides every panel in the shared right inventory and shows panel 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Inventory_Weapon : MonoBehaviour
{
    [NonSerialized] public InventoryRight rightInventory;
    private ConfigWeaponRecord configWeapon;
    public GameObject inventory;
    public GameObject inventorySlotPrefab;
    public List<WeaponSlot> listInventorySlot = new List<WeaponSlot>();
    private List<GameObject> listSlotGameObject = new List<GameObject>();

    public void SetupInventoryWeapon()
    {
        //Setup inventory slot
        if (listSlotGameObject.Count <= 0)
        {
            //Setup new inventory slot
            for (int i = 0;
                i < 3;
                i++)
            {
                var item = Instantiate(inventorySlotPrefab);
                item.transform.SetParent(inventory.transform, false);
                listSlotGameObject.Add(item);
            }

            foreach (var wp in listSlotGameObject)
            {
                var weaponSlot = wp.GetComponent<WeaponSlot>();
                if (listInventorySlot.Count < 3)
                {
                    listInventorySlot.Add(weaponSlot);
                }
            }
        }

        // The first slot's remove controls are switched off on each call, before filling, so the
        // first gun in the list cannot be unequipped from this panel.
        listInventorySlot[0].tapRemoveBtn.enabled = false;
        listInventorySlot[0].xGO.SetActive(false);
        // Blanks the slots past the gun count: one current gun clears slots 1 and 2, giving them
        // id -1 and empty bullet text.
        for (int i = SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent.Count;
            i < 3;
            i++)
        {
            listInventorySlot[i].tapRemoveBtn.enabled = false;
            listInventorySlot[i].itemImage.sprite = listInventorySlot[i].backgroundImg;
            listInventorySlot[i].itemImage.color = new Color(0f, 0f, 0f, 0f);
            listInventorySlot[i].itemId = -1;
            listInventorySlot[i].totalBulletText.text = string.Empty;
        }

        for (int i = 0; i < SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent.Count; i++)
        {
            configWeapon = ConfigManager.configWeapon.GetRecord(SingletonMono<DataController>.instance
                .PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].id);


            int _itemId = SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i].id;
            Sprite _itemImage =
                Resources.Load<Sprite>("image/Weapon/" + configWeapon.name);
            listInventorySlot[i].itemImage.color = new Color(1f, 1f, 1f, 1f);
            // The i != 0 guard keeps the first slot's button disabled after that slot is filled.
            if (i != 0) listInventorySlot[i].tapRemoveBtn.enabled = true;
            // The bullet text shows the gun's totalCurrentBullets.
            int _totalBullet = SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent[i]
                .totalCurrentBullets;
            listInventorySlot[i].SetupItem(_itemId, _itemImage, _totalBullet);
        }
    }

    public void ShowInventoryWeapon()
    {
        for (int i = 0; i < rightInventory.listInventory.Count; i++)
        {
            rightInventory.listInventory[i].SetActive(false);
        }

        rightInventory.listInventory[0].SetActive(true);
    }
}
