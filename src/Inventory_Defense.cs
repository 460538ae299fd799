/*
 * Fills the right-hand defence inventory with those of the player's current defences whose config
 * marks them equippable. The first call spawns two slot objects under the inventory container and
 * caches their DefenseSlot components, and later calls reuse them. Slots past the equippable count
 * are blanked. The leading slots then get an id and a sprite loaded from Resources by the config
 * name. ShowInventoryDefense hides every panel in the shared right inventory and shows panel 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory_Defense : MonoBehaviour
{
    [NonSerialized] public InventoryRight rightInventory;
    private ConfigDefenceRecord configDefence;
    public GameObject inventory;
    public GameObject inventorySlotPrefab;
    private List<DefenseSlot> listInventorySlot = new List<DefenseSlot>();
    private List<GameObject> listSlotGameObject = new List<GameObject>();
    /// <summary>
    /// Cleared and rebuilt on each SetupInventoryDefense call; it holds only the current defences
    /// that pass the itemEquip check.
    /// </summary>
    [NonSerialized] private List<DefenceData> listCanEquip = new List<DefenceData>();

    public void SetupInventoryDefense()
    {
        //Setup inventory slot
        listCanEquip.Clear();
        // Slots are created once; an empty object list marks the first call.
        if (listSlotGameObject.Count <= 0)
        {
            //Setup new inventory slot
            for (int i = 0;
                i < 2;
                i++)
            {
                var item = Instantiate(inventorySlotPrefab);
                item.transform.SetParent(inventory.transform, false);
                listSlotGameObject.Add(item);
            }

            foreach (var slotObject in listSlotGameObject)
            {
                var slot = slotObject.GetComponent<DefenseSlot>();
                if (listInventorySlot.Count < 4)
                {
                    listInventorySlot.Add(slot);
                }
            }
        }

        // Filter step: for example, three current defences of which only one has itemEquip set
        // leave listCanEquip with one entry.
        for (int j = 0; j < SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Count; j++)
        {
            configDefence = ConfigManager.configDefence.GetRecord(SingletonMono<DataController>.instance
                .PlayerDataInstance.info.defendersInfo.lsDefenceCurrent[j].id);
            if (configDefence.itemEquip)
                listCanEquip.Add(
                    SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent[j]);
        }

        // Clears trailing slots: with one equippable defence, slot 1 gets the background sprite,
        // full transparency, a disabled remove button and id -1.
        for (int i = listCanEquip.Count;
            i < 2;
            i++)
        {
            listInventorySlot[i].tapRemoveBtn.enabled = false;
            listInventorySlot[i].itemImage.sprite = listInventorySlot[i].backgroundImg;
            listInventorySlot[i].itemImage.color = new Color(0f, 0f, 0f, 0f);
            listInventorySlot[i].itemId = -1;
        }

        for (int i = 0;
            i < listCanEquip.Count;
            i++)
        {
            configDefence = ConfigManager.configDefence.GetRecord(listCanEquip[i].id);
            int _itemId = listCanEquip[i].id;
            Sprite _itemImage =
                Resources.Load<Sprite>("image/Defence/" + configDefence.name);
            listInventorySlot[i].itemImage.color = new Color(1f, 1f, 1f, 1f);
            listInventorySlot[i].tapRemoveBtn.enabled = true;
            // A fixed zero is passed as the bullet count for defences, so the slot's bullet text
            // shows 0.
            int _totalBullet = 0;
            listInventorySlot[i].SetupItem(_itemId, _itemImage, _totalBullet);
        }
    }

    public void ShowInventoryDefense()
    {
        for (int i = 0; i < rightInventory.listInventory.Count; i++)
        {
            rightInventory.listInventory[i].SetActive(false);
        }

        rightInventory.listInventory[2].SetActive(true);
    }
}
