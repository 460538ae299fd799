/*
 * Drives one shop tile for an explosive item: it reads the item's config record and the player's
 * saved inventory, then shows the tile as locked or owned with its ammo count, damage-level bar
 * and prices. SetupItem must run before SetupItemProcess, because the later step and the property
 * setters read configExplosive and totalLevel, which SetupItem fills. The unlock, upgrade and ammo
 * purchases first check gold, take it through DataController, and update the tile in
 * DataController's completion callbacks. If gold is short, they play a failure sound and open the
 * buy-gold dialog at the pressed button instead.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class ExplosiveItem : Item
{
    /// <summary>
    /// Config record for this item's id, set in SetupItem; it supplies the upgrade cost list, ammo
    /// cap and prices used by every later method.
    /// </summary>
    private ConfigExplosiveRecord configExplosive;
    private int currentLevel;

    private int currentTotalBullet;

    /// <summary>
    /// Besides storing the level, the setter resizes two halves of the level bar in 44-unit steps
    /// and disables the upgrade button once the level equals the number of cost entries.
    /// </summary>
    public int CurrentLevel
    {
        get
        {
            return currentLevel;
        }
        set
        {
            currentLevel = value;

            if (currentLevel == configExplosive.GetCostToUpdateDamage().Count)
            {
                buyUpgradeBtn.interactable = false;
            }

            // Odd levels below the total add a step to the left half. For level 3 with a total of
            // 5, left offsetMax.x = 44*(1+1) = 88 and right offsetMin.x = -44*1 = -44. Level 4
            // gives 88 and -88.
            if (currentLevel % 2 == 1 && currentLevel < totalLevel)
            {
                currentLevelLeft.offsetMax = new Vector2(44 * (currentLevel / 2 + 1), currentLevelLeft.offsetMax.y);
                currentLevelRight.offsetMin = new Vector2(-44 * (currentLevel / 2), currentLevelRight.offsetMin.y);
            }
            else if (currentLevel % 2 == 0 || currentLevel == totalLevel)
            {
                currentLevelLeft.offsetMax = new Vector2(44 * (currentLevel / 2), currentLevelLeft.offsetMax.y);
                currentLevelRight.offsetMin = new Vector2(-44 * (currentLevel / 2), currentLevelRight.offsetMin.y);
            }

            // Switching the full-level marker to opaque white relies on the setter being called
            // again on each level change; nothing here resets it to another colour.
            if (currentLevel >= totalLevel)
            {
                fullLevelStatus.color = new Color(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// The setter keeps the ammo label in sync and enables the buy button only while the count is
    /// below configExplosive.maxAmount.
    /// </summary>
    public int CurrentTotalBullet
    {
        get
        {
            return currentTotalBullet;
        }
        set
        {
            currentTotalBullet = value;
            totalBullets.text = currentTotalBullet.ToString();
            if (currentTotalBullet >= configExplosive.maxAmount)
            {
                buyBulletBtn.interactable = false;
            }
            else
            {
                buyBulletBtn.interactable = true;
            }
        }
    }

    /// <summary>
    /// Reads the currently active view as EquipView, so the tile must be built while that view is
    /// current.
    /// </summary>
    public override void SetupItem(int _idItem)
    {
        shopControl = (EquipView)ViewManager.instance.currentView;
        itemID = _idItem;

        configExplosive = ConfigManager.configExplosive.GetRecord(itemID);
        itemImage.sprite = sprite = Resources.Load<Sprite>("image/Explosion/" + configExplosive.name);
        itemName.text = configExplosive.name_info.ToUpper();
        itemNameLock.text = configExplosive.name_info.ToUpper();
        // The image starts as a black silhouette; SetupItemProcess switches it to half-transparent
        // black for locked items.
        itemImage.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        levelUnlockedText.text = configExplosive.episodeCanBeUnlocked + " - " + configExplosive.levelCanBeUnlocked;
        costUnlock = configExplosive.costToUnlock;
        costToUnlock.text = costUnlock.ToString("N0");

        this.CostToBuyBullet = configExplosive.costToBuy;
        // The cost list length is the number of damage levels, and the level bar and the max-level
        // checks compare against it.
        totalLevel = configExplosive.GetCostToUpdateDamage().Count;

    }

    public override void SetupItemProcess()
    {
        isEquipped = DataController.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent.Exists(item => item.id == itemID);

        // Owning the item means its id exists in the saved item inventory; each Find below takes
        // the saved amount and level_damage from that entry.
        if (DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.Exists(item => item.id == itemID))
        {
            isLocked = false;

            CurrentTotalBullet = DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.Find(ep => ep.id == itemID).amount;
            // CostToUpgrade is set before CurrentLevel, and both index the cost list by the saved
            // level, so entry n holds the price shown at level n.
            CostToUpgrade = configExplosive.GetCostToUpdateDamage()[DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.Find(ep => ep.id == itemID).level_damage].cost;
            CurrentLevel = DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.Find(ep => ep.id == itemID).level_damage;
            // A full stack shows a bullet price of 0.
            CostToBuyBullet = CurrentTotalBullet < configExplosive.maxAmount ? configExplosive.costToBuy : 0;
        }
        else
        {
            isLocked = true;

            CurrentTotalBullet = 0;
            // Not-owned items preview level 1 and its upgrade price from entry 1 of the cost list.
            CostToUpgrade = configExplosive.GetCostToUpdateDamage()[1].cost;
            CurrentLevel = 1;
            CostToBuyBullet = configExplosive.costToBuy;
        }

        // Sets the width of the background bar for all levels. With a total of 3, the left half is
        // 44*3 = 132 wide. With a total of 6, the left half is 88 and the right half's offsetMin.x
        // is -44*3 = -132.
        if (totalLevel < 5)
        {
            totalLevelLeft.offsetMax = new Vector2(44 * totalLevel, totalLevelLeft.offsetMax.y);
        }
        else
        {
            totalLevelLeft.offsetMax = new Vector2(88, totalLevelLeft.offsetMax.y);
            totalLevelRight.offsetMin = new Vector2(-44 * (totalLevel - 3), totalLevelRight.offsetMin.y);
        }

        if (!isLocked)
        {
            ShowUnlockedItem();
        }
        else
        {
            // Locked layout: shows the lock, the unlock level text and the unlock button, and
            // hides ammo, upgrade, level, equip and name widgets.
            lockedImage.gameObject.SetActive(true);
            levelUnlockedText.gameObject.SetActive(true);
            lockButton.gameObject.SetActive(true);
            totalBullets.gameObject.SetActive(false);
            upgradeButton.SetActive(false);
            levelDamage.SetActive(false);
            equipButton.gameObject.SetActive(false);
            itemNameObject.SetActive(false);
            itemImage.GetComponent<Image>().color = new Color(0, 0, 0, .5f);

        }

        // Equipped status comes from the current-items list, which is separate from ownership, so
        // this check runs after either layout.
        if (isEquipped)
        {
            equippedStatus.SetActive(true);
            equipButton.gameObject.SetActive(false);
        }

        base.SetupItemProcess();
    }

    public override void ShowDetails()
    {
        base.ShowDetails();

        // The dialog sprite is dimmed the same way as the locked tile when the item is not in the
        // inventory.
        Color spriteColor = Color.white;
        if (!DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.Exists(item => item.id == itemID))
        {
            spriteColor = new Color(0, 0, 0, .5f);
        }

        DetailsDialogParam parameter = new DetailsDialogParam(configExplosive.name_info, configExplosive.description, sprite, showDetails.transform.position, spriteColor);

        DialogManager.Show(DialogIndex.DetailsDialog, parameter);
    }

    public override void ShowUnlockedItem()
    {
        base.ShowUnlockedItem();
        totalBullets.gameObject.SetActive(true);
    }

    public override void UnlockItem()
    {
        // Gold is deducted with AddGold before UnlockExplosive runs. The tile is only revealed
        // inside the unlock callback, with a punch-rotation on the name.
        if (DataController.instance.PlayerDataInstance.inventory.gold >= costUnlock)
        {
            string eventName = "BuyExplosive";
            Analytics.CustomEvent(eventName, new Dictionary<string, object> { { "ExplosiveId", itemID } });

            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[0]);
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[1]);

            DataController.instance.AddGold(-costUnlock, () =>
            {
                StartGameManager.instance.left.UpdateGoldText();
            });
            DataController.instance.UnlockExplosive(itemID, () =>
            {
                ShowUnlockedItem();
                itemNameObject.transform.DOPunchRotation(itemNameObject.transform.position, .5f, 5, 1);
            });

        }
        else
        {
            // Listed effect 4 is the shared not-enough-gold sound, used by all three purchase
            // methods.
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[4]);

            BuyGoldDialogParam parameter = new BuyGoldDialogParam(unlockObject.transform.position);

            DialogManager.Show(DialogIndex.BuyGoldStoreDialog, parameter);
        }

        // The base UnlockItem runs on both the success and the failure path.
        base.UnlockItem();
    }

    public override void UpgradeWeapon()
    {
        if (DataController.instance.PlayerDataInstance.inventory.gold >= CostToUpgrade)
        {
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[0]);
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[1]);

            DataController.instance.AddGold(-CostToUpgrade, () =>
            {
                StartGameManager.instance.left.UpdateGoldText();
            });
            // After the saved upgrade, the level goes up by one and the next price is read from
            // the cost entry at the new level.
            DataController.instance.UpgradeExplosive(itemID, () =>
            {
                CurrentLevel++;
                CostToUpgrade = configExplosive.GetCostToUpdateDamage()[CurrentLevel].cost;
            });
        }
        else
        {
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[4]);

            BuyGoldDialogParam parameter = new BuyGoldDialogParam(buyUpgradeBtn.transform.position);

            DialogManager.Show(DialogIndex.BuyGoldStoreDialog, parameter);
        }

        base.UpgradeWeapon();
    }

    public override void BuyBullet()
    {
        if (DataController.instance.PlayerDataInstance.inventory.gold >= CostToBuyBullet)
        {
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[0]);
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[1]);

            DataController.instance.AddGold(-CostToBuyBullet, () =>
            {
                StartGameManager.instance.left.UpdateGoldText();
            });
            DataController.instance.BuyBulletExplosive(itemID, () =>
            {
                // Re-reads the saved amount rather than adding locally, so the label matches
                // whatever BuyBulletExplosive stored.
                CurrentTotalBullet = DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == itemID).amount; ;
                if (CurrentTotalBullet >= configExplosive.maxAmount)
                {
                    CostToBuyBullet = 0;
                }
                // For each equipped item, finds the inventory slot at the same index, looks up
                // that slot's item in the inventory and pushes its saved amount into the slot's
                // bullet display.
                for (int i = 0; i < DataController.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent.Count; i++)
                {
                    int inventoryIndex = DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem.FindIndex(item => item.id == shopControl.center.explosiveTab.explosiveInven.listInventorySlot[i].itemId);
                    int amountBullet = DataController.instance.PlayerDataInstance.inventory.itemsInventory.lsItem[inventoryIndex].amount;
                    shopControl.center.explosiveTab.explosiveInven.listInventorySlot[i].UpdateTotalBullet(amountBullet);
                }
            });
        }
        else
        {
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[4]);

            BuyGoldDialogParam parameter = new BuyGoldDialogParam(buyBulletBtn.transform.position);

            DialogManager.Show(DialogIndex.BuyGoldStoreDialog, parameter);
        }

        base.BuyBullet();
    }

    /// <summary>
    /// Base equip logic runs first, then the save. The callback refreshes both the centre explosive
    /// tab and the right-hand inventory panel.
    /// </summary>
    public override void EquipItem()
    {
        base.EquipItem();

        DataController.instance.EquipExplosive(itemID, () =>
        {
            shopControl.center.explosiveTab.CheckExplosive();
            shopControl.right.explosiveInventory.SetupInventoryExplosive();
        });
    }

    /// <summary>
    /// Mirrors EquipItem: base logic, then the saved unequip, then the same two panel refreshes.
    /// </summary>
    public override void UnEquipItem()
    {
        base.UnEquipItem();

        DataController.instance.UnEquipExplosive(itemID, () =>
        {
            shopControl.center.explosiveTab.CheckExplosive();
            shopControl.right.explosiveInventory.SetupInventoryExplosive();
        });
    }

}
