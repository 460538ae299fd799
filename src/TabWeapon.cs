/*
 * Builds and refreshes the weapon shop tab. SetupWeapon instantiates one WeaponItem per weapon
 * config record, on the first call only, then refreshes each item's progress. ShowTabWeapon brings
 * the tab to the front, shows it and scrolls the strip to a chosen weapon. CheckWeapon sets each
 * item's equipped badge and equip button from the player's equipped and owned gun lists.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class TabWeapon : MonoBehaviour
{
    public GameObject itemsHold;
    private RectTransform itemsHoldRectTransform;
    public GameObject itemPrefab;
    /// <summary>
    /// Assigned from outside; ShowTabWeapon needs at least three tab buttons and three contents on
    /// it.
    /// </summary>
    [NonSerialized] public InventoryCenter centerInventory;

    private List<GameObject> listGO = new List<GameObject>();
    [NonSerialized] public List<WeaponItem> listWeapons = new List<WeaponItem>();
    public Inventory_Weapon weaponInven;
    private ConfigWeaponRecord configWeapon;
    private void Awake()
    {
        itemsHoldRectTransform = itemsHold.GetComponent<RectTransform>();
    }

    public void ShowTabWeapon(int idEquip)
    {
        GetComponent<RectTransform>().SetAsLastSibling();
        // The first three tabs are hidden, then tab 0 is shown again, leaving only this tab
        // active.
        for (var i = 0; i < 3; i++)
        {
            centerInventory.listTabButton[i].SetActive(false);
            centerInventory.tabContent[i].SetActive(false);
        }

        centerInventory.listTabButton[0].SetActive(true);
        centerInventory.tabContent[0].SetActive(true);

        // Each item takes 320 units. With 10 records the holder is 3200 wide, and idEquip 3
        // scrolls it to x −960.
        itemsHoldRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
            320 * ConfigManager.configWeapon.records.Count);
        itemsHoldRectTransform.anchoredPosition = new Vector2(-320 * idEquip, itemsHoldRectTransform.anchoredPosition.y);
    }

    public void SetupWeapon()
    {
        // The build runs only while listGO is empty, so later calls reuse the items and only
        // refresh their progress.
        if (listGO.Count <= 0)
            for (int i = 0; i < ConfigManager.configWeapon.records.Count; i++)
            {
                GameObject item = Instantiate(itemPrefab);
                {
                    item.transform.SetParent(itemsHold.transform, false);
                    // The record index is added to the clone name to tell the items apart.
                    item.name = item.name + i;
                }
                listGO.Add(item);
                WeaponItem wp = item.GetComponent<WeaponItem>();

                configWeapon = ConfigManager.configWeapon.records[i];
                wp.SetupItem(configWeapon.id);
                listWeapons.Add(wp);
            }

        SetupTabWeaponProcess();
    }

    public void SetupTabWeaponProcess()
    {
        for (int i = 0; i < listWeapons.Count; i++)
        {
            listWeapons[i].SetupItemProcess();
        }
    }

    public void CheckWeapon()
    {
        foreach (var wp in listWeapons)
        {
            // An equipped gun shows its badge and hides its equip button.
            if (SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent.Exists(weapon =>
                weapon.id == wp.itemID))
            {
                wp.equippedStatus.SetActive(true);
                wp.equipButton.gameObject.SetActive(false);
            }
            else
            {
                wp.equippedStatus.SetActive(false);
                // For a gun that is not equipped, the button is shown only when the gun is owned.
                // A gun that is neither keeps its button in whatever state it was last set to.
                if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Exists(
                    weapon => weapon.id == wp.itemID))
                {
                    wp.equipButton.gameObject.SetActive(true);
                }
            }
        }
    }
}
