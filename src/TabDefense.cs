/*
 * Center-panel defence tab that lists one item per defence config record. SetupDefense spawns and
 * initializes these items once, then refreshes each through SetupItemProcess on every call.
 * ShowTabDefense brings the tab to the front, shows only tab 2 of the center inventory, and sizes
 * and scrolls the strip. CheckDefence updates the equipped markers and equip buttons from the
 * player's current and owned defences.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabDefense : MonoBehaviour
{
    private RectTransform itemsHoldRectTransform;
    public GameObject itemsHold;
    public GameObject itemPrefab;
    [NonSerialized] public InventoryCenter centerInventory;
    public Inventory_Defense defenseInven;
    private ConfigDefenceRecord configDefence;
    private List<GameObject> listGO = new List<GameObject>();
    [NonSerialized] public List<DefenseItem> listDefense = new List<DefenseItem>();

    private void Awake()
    {
        itemsHoldRectTransform = itemsHold.GetComponent<RectTransform>();
    }

    public void ShowTabDefense(int idEquip)
    {
        GetComponent<RectTransform>().SetAsLastSibling();
        for (int i = 0; i < 3; i++)
        {
            centerInventory.listTabButton[i].SetActive(false);
            centerInventory.tabContent[i].SetActive(false);
        }

        centerInventory.listTabButton[2].SetActive(true);
        centerInventory.tabContent[2].SetActive(true);
        // Each item takes 320 units: with 5 records the strip is 1600 wide, and an idEquip of 2
        // shifts it left to x = -640.
        itemsHoldRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 320 * ConfigManager.configDefence.records.Count);
        itemsHoldRectTransform.anchoredPosition =
            new Vector2(-320 * idEquip, itemsHoldRectTransform.anchoredPosition.y);
    }

    public void SetupDefense()
    {
        // Items are created once; after that only their progress is refreshed.
        if (listGO.Count <= 0)
        {
            for (int i = 0; i < ConfigManager.configDefence.records.Count; i++)
            {
                var item = Instantiate(itemPrefab);
                item.transform.SetParent(itemsHold.transform, false);
                listGO.Add(item);
                var defenseItem = listGO[i].GetComponent<DefenseItem>();
                configDefence = ConfigManager.configDefence.records[i];
                defenseItem = item.GetComponent<DefenseItem>();
                // Items follow the order of the config records, so index i matches records[i].
                defenseItem.SetupItem(configDefence.id);
                listDefense.Add(defenseItem);
            }
        }

        SetupTabDefenceProcess();
    }
    
    public void SetupTabDefenceProcess()
    {
        for (int i = 0; i < listDefense.Count; i++)
        {
            listDefense[i].SetupItemProcess();
        }
    }

    public void CheckDefence()
    {
        foreach (var item in listDefense)
        {
            // Items with isEquip set are skipped entirely.
            if (!item.isEquip)
            {
                // An item in the current defence list shows the equipped marker and hides its
                // equip button.
                if (SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Exists(
                    df => df.id == item.itemID))
                {
                    item.equippedStatus.SetActive(true);
                    item.equipButton.gameObject.SetActive(false);
                }
                else
                {
                    item.equippedStatus.SetActive(false);
                    // Otherwise the button is shown only when the defence is owned; when it is not
                    // owned, the button keeps its previous state.
                    if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.defendersInventory.lsDefence.Exists(
                        df => df.id == item.itemID))
                    {
                        item.equipButton.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
