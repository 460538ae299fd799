/*
 * Center-panel explosive tab that lists one item per explosive config record. SetupExplosive
 * spawns and initializes these items on the first call and refreshes all of them through
 * SetupItemProcess on each call. ShowTabExplosive brings the tab to the front, leaves only tab 1
 * of the center inventory visible, and sizes and scrolls the strip. CheckExplosive syncs the
 * equipped markers and equip buttons with the player's current and owned items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabExplosive : MonoBehaviour
{
    private RectTransform itemsHoldRectTransform;
    public GameObject itemsHold;
    public GameObject itemPrefab;
    [NonSerialized] public InventoryCenter centerInventory;
    public Inventory_Explosive explosiveInven;
    private ConfigExplosiveRecord configExplosive;
    private List<GameObject> listGO = new List<GameObject>();
    [NonSerialized] public List<ExplosiveItem> listExplosive = new List<ExplosiveItem>();

    private void Awake()
    {
        itemsHoldRectTransform = itemsHold.GetComponent<RectTransform>();
    }

    public void ShowTabExplosive(int idEquip)
    {
        GetComponent<RectTransform>().SetAsLastSibling();
        // Hides the three tab buttons and their contents before enabling index 1.
        for (int i = 0; i < 3; i++)
        {
            centerInventory.listTabButton[i].SetActive(false);
            centerInventory.tabContent[i].SetActive(false);
        }

        centerInventory.listTabButton[1].SetActive(true);
        centerInventory.tabContent[1].SetActive(true);
        // Width is 320 per record; an idEquip of 3 scrolls the strip to x = -960.
        itemsHoldRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 320 * ConfigManager.configExplosive.records.Count);
        itemsHoldRectTransform.anchoredPosition =
            new Vector2(-320 * idEquip, itemsHoldRectTransform.anchoredPosition.y);
    }
    
    public void SetupExplosive()
    {
        // Creation happens once; a non-empty listGO means the items already exist.
        if (listGO.Count <= 0)
        {
            for (int i = 0; i < ConfigManager.configExplosive.records.Count; i++)
            {
                var item = Instantiate(itemPrefab);
                item.transform.SetParent(itemsHold.transform, false);
                listGO.Add(item);
                var explosiveItem = listGO[i].GetComponent<ExplosiveItem>();
                configExplosive = ConfigManager.configExplosive.records[i];
                // Each item gets its config id, in the order of the records.
                explosiveItem.SetupItem(configExplosive.id);
                listExplosive.Add(explosiveItem);
            }
        }

        SetupTabExplosiveProcess();
    }

    public void SetupTabExplosiveProcess()
    {
        for (int i = 0; i < listExplosive.Count; i++)
        {
            listExplosive[i].SetupItemProcess();
        }
    }
    
    public void CheckExplosive()
    {
        foreach (var item in listExplosive)
        {
            // Unlike the defence tab, every item is checked here, with no isEquip skip.
            if (SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent.Exists(
                explosive => explosive.id == item.itemID))
            {
                item.equippedStatus.SetActive(true);
                item.equipButton.gameObject.SetActive(false);
            }
            else
            {
                item.equippedStatus.SetActive(false);
                // When the item is not equipped, the button is shown if the item is owned and
                // otherwise keeps its previous state.
                if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.Exists(
                    explosive => explosive.id == item.itemID))
                {
                    item.equipButton.gameObject.SetActive(true);
                }
            }
        }
    }
}
