/*
 * Drives one defence card in the equip shop. SetupItem loads the config record, sprite, names and
 * prices. SetupItemProcess then reads the player's stored inventory to set the locked, purchased,
 * equipped and level state, and shows or hides the card's widgets to match. Unlock, bullet
 * purchase, upgrade, equip and unequip each check gold where needed, change the stored data
 * through DataController, and refresh the card in a callback. SetupItem must run before
 * SetupItemProcess or any use of CurrentLevel, because both read configDefence and totalLevel,
 * which SetupItem fills in. A card goes from locked to unlocked, and a bullet purchase then
 * enables its upgrade button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;
public class DefenseItem : Item
{
    /// <summary>
    /// Config record for itemID; null until SetupItem runs, and read by the CurrentLevel setter.
    /// </summary>
    private ConfigDefenceRecord             configDefence;
    private int                             currentLevel;
    /// <summary>
    /// Set in SetupItemProcess to true when the record's itemEquip is false, and passed to
    /// BuyBulletDefense. It is separate from isEquipped, which records whether the id is in the
    /// current defence list.
    /// </summary>
    public bool                             isEquip = false;
    public GameObject                       unequipButton;
    public GameObject                       equipSttMountedGO;
    /// <summary>
    /// Setting the level also redraws the level bar and the MAX state. It does not touch
    /// CostToUpgrade, so callers set that themselves.
    /// </summary>
    public int CurrentLevel
    {
        get { return currentLevel; }
        set
        {
            currentLevel = value;
            // At or past the last cost record there is nothing left to buy, so the button is
            // disabled and the label reads MAX.
            if (currentLevel >= configDefence.GetCostRecords().Count)
            {
                buyUpgradeBtn.interactable = false;
                upgradeCost.text = "MAX";
            }

            // The bar has two halves that grow 44 units per step. An odd level below totalLevel
            // puts the left half one step ahead: level 3 gives left 88 and right -44, while level
            // 4 gives 88 and -88.
            if (currentLevel % 2 == 1 && currentLevel < totalLevel)
            {
                currentLevelLeft.offsetMax = new Vector2(44*(currentLevel / 2 + 1), currentLevelLeft.offsetMax.y);
                currentLevelRight.offsetMin = new Vector2(-44 * (currentLevel / 2), currentLevelRight.offsetMin.y);
            }
            else if (currentLevel % 2 == 0 || currentLevel == totalLevel)
            {
                // Even levels, and the final level even when it is odd, give both halves level/2
                // steps. With totalLevel 5, level 5 gives 88 and -88, because the integer division
                // drops the odd step.
                currentLevelLeft.offsetMax = new Vector2( 44 * (currentLevel / 2), currentLevelLeft.offsetMax.y);
                currentLevelRight.offsetMin = new Vector2( -44 * (currentLevel / 2), currentLevelRight.offsetMin.y);
            }
            // Reaching totalLevel turns the full-level indicator white.
            if (currentLevel >= totalLevel)
            {
                fullLevelStatus.color = new Color(1f, 1f, 1f);
            }
        }
    }
    /// <summary>
    /// shopControl is taken from the current view, so this must run while the EquipView is the
    /// current view. The icon starts as a black silhouette until SetupItemProcess or
    /// ShowUnlockedItem recolours it.
    /// </summary>
    public override void SetupItem(int _idItem)
    {
        shopControl = (EquipView)SingletonMono<ViewManager>.instance.currentView;
        itemID = _idItem;
        configDefence = ConfigManager.configDefence.GetRecord(itemID);
        itemImage.sprite = sprite = Resources.Load<Sprite>("image/Defence/" + configDefence.name);
        itemName.text = configDefence.name_info.ToUpper();
        itemNameLock.text = configDefence.name_info.ToUpper();
        itemImage.color = new Color(0, 0, 0, 1);
        levelUnlockedText.text = configDefence.ep_unlock + " - " + configDefence.level_unlock;
        costUnlock = configDefence.money_unlock;
        costToUnlock.text = costUnlock.ToString("N0");
        CostToBuyBullet = configDefence.money;
        // totalLevel equals the number of cost records, so levels run from 0 to that count.
        totalLevel = configDefence.GetCostRecords().Count;

    }

    public override void SetupItemProcess()
    {
        // An item counts as equipped when its id appears in the current defence list, whether or
        // not it is in the inventory.
        isEquipped = SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.
                        Exists(def =>
                        {
                            return def.id == itemID;
                        });
        bool isPurchased = false;
        // An inventory entry means the item is unlocked. Its purchased flag decides whether the
        // upgrade button is usable.
        if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.defendersInventory.lsDefence.
                Exists(def =>
                {
                    return def.id == itemID;
                }))
        {
            isPurchased = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.defendersInventory.
                            lsDefence.Find(def =>
                            {
                                return def.id == itemID;
                            }).purchased;
            if (isPurchased == true)
            {
                buyUpgradeBtn.interactable = true;
            }
            else
            {
                buyUpgradeBtn.interactable = false;
            }

            isLocked = false;
            // CurrentLevel is set before CostToUpgrade so that, at the maximum level, the MAX
            // label written by the setter is not overwritten by a price. Below the maximum, the
            // stored level indexes the next cost: level 2 reads cost record 2.
            CurrentLevel = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.defendersInventory.
                            lsDefence.Find(df => { return df.id == itemID; }).level_defense;
            if (CurrentLevel < configDefence.GetCostRecords().Count)
            {
                CostToUpgrade = configDefence.GetCostRecords()[SingletonMono<DataController>.instance.PlayerDataInstance.
                                    inventory.defendersInventory.lsDefence.Find(df =>
                                    {
                                        return df.id == itemID;
                                    }).level_defense];
            }
            else
            {
                buyUpgradeBtn.interactable = false;
            }
        }
        else
        {
            // isPurchased is still false on this branch, so an item without an inventory entry
            // ends with the upgrade button disabled.
            if(isPurchased == true)
            {
                buyUpgradeBtn.interactable = true;
            }
            else
            {
                buyUpgradeBtn.interactable = false;
            }
            isLocked = true;
            // A locked item shows the first upgrade cost and level 0. CostToUpgrade is set first,
            // so the level setter's bar update runs last.
            CostToUpgrade = configDefence.GetCostRecords()[0];
            CurrentLevel = 0;
           
        }

        if (isLocked == false)
        {
            ShowUnlockedItem();
        }
        else
        {
            lockedImage.gameObject.SetActive(true);
            levelUnlockedText.gameObject.SetActive(true);
            lockButton.gameObject.SetActive(true);
            upgradeButton.SetActive(false);
            levelDamage.SetActive(false);
            equipButton.gameObject.SetActive(false);
            itemNameObject.SetActive(false);
            itemImage.color = new Color(0, 0, 0, 0.5f);
        }

        // Equippable defences show equippedStatus, and those with itemEquip false show the mounted
        // marker instead. In both cases the equip button is hidden.
        if (isEquipped == true)
        {
            if (configDefence.itemEquip)
            {
                equippedStatus.SetActive(true);
                equipSttMountedGO.SetActive(false);
            }
            else
            {
                equippedStatus.SetActive(false);
                equipSttMountedGO.SetActive(true);
            }
            equipButton.gameObject.SetActive(false);
        }


        // A level above zero means bullets were already bought, so bullet purchase is closed and
        // its price cleared.
        if (CurrentLevel > 0)
        {
            buyBulletBtn.interactable   = false;
            bulletCost.text = string.Empty;
        }
        // Defences that are not equippable never offer unequip, and isEquip carries that state
        // into BuyBullet.
        if (configDefence.itemEquip == false)
        {
            unequipButton.SetActive(false);
            isEquip = true;
        }
        else
        {
            isEquip = false;
        }

        base.SetupItemProcess();
    }
    /// <summary>
    /// The base method plays the equip sound. The callback refreshes the defence tab and the
    /// right-hand inventory after DataController has stored the change.
    /// </summary>
    public override void EquipItem ( )
    {
        base.EquipItem();
        SingletonMono<DataController>.instance.EquipDefense(itemID, () =>
        {
            shopControl.center.defenseTab.CheckDefence();
            shopControl.right.defenseInventory.SetupInventoryDefense();
        });

    }
    public override void UpgradeWeapon ( )
    {
        // Gold is checked against CostToUpgrade only. When gold is short, a failure sound plays
        // and the gold store dialog opens anchored at the upgrade button.
        if(SingletonMono<DataController>.instance.PlayerDataInstance.inventory.gold >= CostToUpgrade)
        {
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[1]);
            // Gold is deducted before the upgrade is stored, and each step has its own callback.
            SingletonMono<DataController>.instance.AddGold(-CostToUpgrade, () =>
            {
                SingletonMono<StartGameManager>.instance.left.UpdateGoldText();
            });
            SingletonMono<DataController>.instance.UpgradeDefense(itemID, () =>
            {
                // The level goes up by one locally, and the next cost comes from the record at the
                // new level. At the last level the cost is left as it was, and the setter has
                // already shown MAX.
                CurrentLevel++;
                if (CurrentLevel < configDefence.GetCostRecords().Count) CostToUpgrade = configDefence.GetCostRecords()[CurrentLevel];
                // Only the defence with id 1 adds progress to the Advance Defence achievement,
                // which is saved straight away.
                if (itemID == 1)
                {
                    SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Advance Defence", 1);
                    SingletonMono<DataController>.instance.SaveAchievement();
                }
            });
        }
        else
        {
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[4]);
            BuyGoldDialogParam param = new BuyGoldDialogParam(buyUpgradeBtn.transform.position);
            DialogManager.Show(DialogIndex.BuyGoldStoreDialog, param);
        }
        // Runs whether or not the upgrade went through.
        base.UpgradeWeapon();
    }
    public override void ShowDetails ( )
    {
        base.ShowDetails();
        Color color = Color.white;
        // A defence with no inventory entry is shown dimmed in the details dialog, the same colour
        // as the locked card.
        if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.defendersInventory.lsDefence.
                    Exists(df =>
                    {
                        return df.id == itemID;
                    }) == false)
        {
            color = new Color(0,0,0,0.5f);
        }
        DialogManager.Show(DialogIndex.DetailsDialog, new DetailsDialogParam(configDefence.name_info, configDefence.description, sprite, showDetails.transform.position, color));
    }
    /// <summary>
    /// Same as Item.ShowUnlockedItem except that equipButton is left untouched; UnlockItem,
    /// BuyBullet and SetupItemProcess set its visibility instead.
    /// </summary>
    public override void ShowUnlockedItem()
    {
        lockedImage.gameObject.SetActive(false);
        levelUnlockedText.gameObject.SetActive(false);
        lockButton.gameObject.SetActive(false);
        unlockObject.SetActive(false);
        upgradeButton.SetActive(true);
        levelDamage.SetActive(true);
        itemNameObject.SetActive(true);
        itemImage.color = new Color(1, 1, 1, 1);
    }
    public override void UnlockItem()
    {
        if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.gold >= costUnlock)
        {
            // An analytics event with the defence id is sent before gold is deducted.
            string eventName = "BuyDefense";
            var attributes = new Dictionary<string, object>();
            attributes.Add("DefenseId", itemID); 
            Analytics.CustomEvent(eventName,attributes);

            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[1]);
            SingletonMono<DataController>.instance.AddGold(-costUnlock, () =>
            {
                SingletonMono<StartGameManager>.instance.left.UpdateGoldText();
            }
            );
            // After unlocking, the card offers bullet purchase next. Equip and upgrade stay
            // unavailable until a bullet is bought.
            SingletonMono<DataController>.instance.UnlockDefense(itemID, () =>
            {
                ShowUnlockedItem();
                equipButton.gameObject.SetActive(false);
                buyBulletBtn.interactable = true;
                buyUpgradeBtn.interactable = false;
                itemNameObject.transform.DOPunchRotation(itemNameObject.transform.position, 0.5f, 5, 1f);
            });
        }
        else
        {
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[4]);
            BuyGoldDialogParam param = new BuyGoldDialogParam(unlockObject.transform.position);
            DialogManager.Show(DialogIndex.BuyGoldStoreDialog, param);
        }
        base.UnlockItem();
    }
    public override void BuyBullet()
    {
        // Same gold check and failure path as UpgradeWeapon, using the bullet price and anchoring
        // the dialog at the bullet button.
        if (SingletonMono<DataController>.instance.PlayerDataInstance.inventory.gold >= CostToBuyBullet)
        {
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[1]);
            SingletonMono<DataController>.instance.AddGold(-CostToBuyBullet, () =>
            {
                SingletonMono<StartGameManager>.instance.left.UpdateGoldText();
            }
            );
            SingletonMono<DataController>.instance.BuyBulletDefense(itemID, isEquip, () =>
            {
                // The level is read back from the stored entry rather than incremented, so it
                // shows whatever BuyBulletDefense stored.
                CurrentLevel        = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.defendersInventory.lsDefence.Find(df => { return df.id == itemID; }).level_defense;
                if (CurrentLevel < configDefence.GetCostRecords().Count) CostToUpgrade = configDefence.GetCostRecords()[CurrentLevel];
                buyBulletBtn.interactable = false;
                bulletCost.text     = string.Empty;
                buyUpgradeBtn.interactable = true;
                // isEquip true means a defence that is not equippable, which is shown as mounted
                // at once. Other defences get the equip button.
                if(isEquip == true)
                {
                    equipSttMountedGO.SetActive(true);
                    equipButton.gameObject.SetActive(false);
                }
                else
                {
                    equipButton.gameObject.SetActive(true);
                }
                if (itemID == 1)
                {
                    SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Advance Defence", 1);
                    SingletonMono<DataController>.instance.SaveAchievement();
                }
            });
        }
        else
        {
            SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[4]);
            BuyGoldDialogParam param = new BuyGoldDialogParam(buyBulletBtn.transform.position);
            DialogManager.Show(DialogIndex.BuyGoldStoreDialog, param);
        }
        base.BuyBullet();
    }

    /// <summary>
    /// Mirrors EquipItem: a sound first, then the stored change, then a refresh of the tab and
    /// inventory in the callback.
    /// </summary>
    public override void UnEquipItem()
    {
        base.UnEquipItem();
        SingletonMono<DataController>.instance.UnEquipDefense(itemID, () =>
        {
            shopControl.center.defenseTab.CheckDefence();
            shopControl.right.defenseInventory.SetupInventoryDefense();
        });
    }
}
