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
        itemsHoldRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 320 * ConfigManager.configDefence.records.Count);
        itemsHoldRectTransform.anchoredPosition =
            new Vector2(-320 * idEquip, itemsHoldRectTransform.anchoredPosition.y);
    }

    public void SetupDefense()
    {
        if (listGO.Count <= 0)
        {
            for (int i = 0; i < ConfigManager.configDefence.records.Count; i++)
            {
                var item = Instantiate(itemPrefab);
                item.transform.SetParent(itemsHold.transform, false);
                listGO.Add(item);
                var wpItem = listGO[i].GetComponent<DefenseItem>();
                configDefence = ConfigManager.configDefence.records[i];
                wpItem = item.GetComponent<DefenseItem>();
                wpItem.SetupItem(configDefence.id);
                listDefense.Add(wpItem);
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
        foreach (var wp in listDefense)
        {
            if (!wp.isEquip)
            {
                if (SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Exists(
                    explosive => explosive.id == wp.itemID))
                {
                    wp.equippedStatus.SetActive(true);
                    wp.equipButton.gameObject.SetActive(false);
                }
                else
                {
                    wp.equippedStatus.SetActive(false);
                    if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.defendersInventory.lsDefence.Exists(
                        weapon => weapon.id == wp.itemID))
                    {
                        wp.equipButton.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
