/*
 * Fills the right-hand explosive inventory from the player's current item list, giving each slot
 * an id, a sprite and the remaining amount. The first call spawns four slot objects under the
 * container and caches their ExlosiveSlot components, and later calls reuse them. Slots past the
 * current item count are blanked, then the leading slots are filled in list order.
 * ShowInventoryExplosive hides every panel in the shared right inventory and shows panel 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory_Explosive : MonoBehaviour
{
    [NonSerialized] public InventoryRight rightInventory;
    private ConfigExplosiveRecord configExplosive;
    public GameObject inventory;
    public GameObject inventorySlotPrefab;
    public List<ExlosiveSlot> listInventorySlot = new List<ExlosiveSlot>();
    private List<GameObject> listSlotGameObject = new List<GameObject>();

    public void SetupInventoryExplosive()
    {
        //Setup inventory slot
        if (listSlotGameObject.Count <= 0)
        {
            //Setup new inventory slot
            for (int i = 0;
                i < 4;
                i++)
            {
                var item = Instantiate(inventorySlotPrefab);
                item.transform.SetParent(inventory.transform, false);
                listSlotGameObject.Add(item);
            }

            // Caches up to four slot components, matching the four objects spawned above.
            foreach (var slotObject in listSlotGameObject)
            {
                var slot = slotObject.GetComponent<ExlosiveSlot>();
                if (listInventorySlot.Count < 4)
                {
                    listInventorySlot.Add(slot);
                }
            }
        }

        // Starts at the item count: with two current items, slots 2 and 3 get the background
        // sprite, full transparency, a disabled remove button, id -1 and empty bullet text.
        for (int i = SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent.Count;
            i < 4;
            i++)
        {
            listInventorySlot[i].tapRemoveBtn.enabled = false;
            listInventorySlot[i].itemImage.sprite = listInventorySlot[i].backgroundImg;
            listInventorySlot[i].itemImage.color = new Color(0f, 0f, 0f, 0f);
            listInventorySlot[i].itemId = -1;
            listInventorySlot[i].totalBulletText.text = string.Empty;
        }

        for (int i = 0; i < SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent.Count; i++)
        {
            configExplosive = ConfigManager.configExplosive.GetRecord(SingletonMono<DataController>.instance
                .PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].id);
            int _itemId = SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].id;
            // The sprite is loaded from Resources under image/Explosion/ by the config record's
            // name; a missing asset yields null.
            Sprite _itemImage =
                Resources.Load<Sprite>("image/Explosion/" + configExplosive.name);
            listInventorySlot[i].itemImage.color = new Color(1F, 1f, 1f, 1f);
            listInventorySlot[i].tapRemoveBtn.enabled = true;
            // The item's amount is shown through the slot's bullet count text.
            int _totalBullet = SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].amount;
            listInventorySlot[i].SetupItem(_itemId, _itemImage, _totalBullet);
        }
    }

    public void ShowInventoryExplosive()
    {
        for (int i = 0; i < rightInventory.listInventory.Count; i++)
        {
            rightInventory.listInventory[i].SetActive(false);
        }

        rightInventory.listInventory[1].SetActive(true);
    }
}
