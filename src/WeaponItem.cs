/*
 * Drives one shop tile for a gun: it loads the gun's config record and the player's saved gun
 * inventory, then shows the tile as locked or owned with its bullet count, damage-level bar and
 * prices. SetupItem must run first, because SetupItemProcess and the property setters read
 * configWeapon and totalLevel, which SetupItem fills. Unlocking, upgrading and buying bullets each
 * check gold, take it through DataController, and update the tile in DataController's callbacks;
 * unlocking also reports achievement progress. The bullet price depends on the gun's saved
 * clip-size level, so it is recomputed after every purchase. If gold is short, the methods play a
 * failure sound and open the buy-gold dialog at the pressed button.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class WeaponItem : Item
{

    /// <summary>
    /// Unequip marker that SetupItem hides for guns whose priority is 0.
    /// </summary>
    public GameObject unEquipX;

    /// <summary>
    /// Config record for this gun's id, set in SetupItem and read by every later method for costs,
    /// bullet cap and names.
    /// </summary>
    private ConfigWeaponRecord configWeapon;
    private int currentLevel;

    private int currentTotalBullet;

    /// <summary>
    /// The setter stores the level, disables upgrading when the level equals the number of damage
    /// cost entries, and resizes the level bar in 21-unit steps.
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

            if(currentLevel == configWeapon.GetCostToUpdateDamage().Count)
            {
                buyUpgradeBtn.interactable = false;
            }

            // Odd levels widen the left half by one step. Level 3 gives left offsetMax.x =
            // 21*(1+1) = 42 and right offsetMin.x = -21*1 = -21; level 4 gives 42 and -42. Unlike
            // the explosive tile, the top level is not special-cased here.
            if (currentLevel % 2 == 1)
            {
                currentLevelLeft.offsetMax = new Vector2(21 * (currentLevel / 2 + 1), currentLevelLeft.offsetMax.y);
                currentLevelRight.offsetMin = new Vector2(-21 * (currentLevel / 2), currentLevelRight.offsetMin.y);
            }
            else if (currentLevel % 2 == 0)
            {
                currentLevelLeft.offsetMax = new Vector2(21 * (currentLevel / 2), currentLevelLeft.offsetMax.y);
                currentLevelRight.offsetMin = new Vector2(-21 * (currentLevel / 2), currentLevelRight.offsetMin.y);
            }

            if (currentLevel >= totalLevel)
            {
                fullLevelStatus.color = new Color(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// The setter mirrors the count into the label and allows buying only while the count is below
    /// configWeapon.maxBullets.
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
            if (currentTotalBullet >= configWeapon.maxBullets)
            {
                buyBulletBtn.interactable = false;
            }
            else
            {
                buyBulletBtn.interactable = true;
            }
        }
    }

    public override void SetupItem(int _idItem)
    {
        // Casts the active view to EquipView, so the tile must be built while the equip view is
        // current.
        shopControl = (EquipView)ViewManager.instance.currentView;
        itemID = _idItem;
        configWeapon = ConfigManager.configWeapon.GetRecord(itemID);
        // The priority read here is passed to EquipWeapon and UnEquipWeapon, and a value of 0
        // hides unEquipX.
        itemPriority = configWeapon.weaponPriority;
        itemImage.sprite = sprite = Resources.Load<Sprite>("image/Weapon/" + configWeapon.name);
        itemName.text = configWeapon.name_info.ToUpper();
        itemNameLock.text = configWeapon.name_info.ToUpper();
        itemImage.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        levelUnlockedText.text = configWeapon.episodeCanBeUnlocked + " - " + configWeapon.levelCanBeUnlocked;
        costUnlock = configWeapon.costToUnlock;
        costToUnlock.text = costUnlock.ToString("N0");
        if(itemPriority == 0)
        {
            unEquipX.SetActive(false);
        }

        // The number of damage cost entries defines the level count used by the bar layout and the
        // max-level checks.
        totalLevel = configWeapon.GetCostToUpdateDamage().Count;
    }

    public override void SetupItemProcess()
    {
        isEquipped = DataController.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent.Exists(gunData => gunData.id == itemID);

        // Ownership means the gun's id is in the saved gun inventory; the Finds below read that
        // entry's bullets, clip-size level and damage level.
        if (DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Exists(gunData => gunData.id == itemID))
        {
            isLocked = false;

            CurrentTotalBullet = DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Find(wp => wp.id == itemID).totalCurrentBullets; ;
            // The bullet price is the clip-size upgrade cost at the saved level_numberOfBullets
            // plus costToBuyBullets. For example, a clip-size cost of 50 and a base price of 100
            // give 150. A full magazine prices at 0.
            CostToBuyBullet = CurrentTotalBullet < configWeapon.maxBullets ? configWeapon.GetCostToUpgradeClipSize()[DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Find(wp => wp.id == itemID).level_numberOfBullets].cost + configWeapon.costToBuyBullets : 0;
            CurrentLevel = DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Find(wp => wp.id == itemID).level_damage;
            // CurrentLevel is assigned before this lookup, so the cost entry used is the one for
            // the saved damage level.
            CostToUpgrade = configWeapon.GetCostToUpdateDamage()[CurrentLevel].cost;
        }
        else
        {
            isLocked = true;

            CurrentTotalBullet = 0;
            // A gun that is not owned previews level 1, its entry-1 upgrade price and the plain
            // base bullet price.
            CostToUpgrade = configWeapon.GetCostToUpdateDamage()[1].cost;
            CostToBuyBullet = configWeapon.costToBuyBullets;
            CurrentLevel = 1;
        }

        // Sets the width of the background bar for all levels. A total of 4 makes the left half 84
        // wide. A total of 7 sets the left half to 105 and the right half's offsetMax.x to 105 -
        // 21*2 = 63.
        if (totalLevel < 5)
        {
            totalLevelLeft.offsetMax = new Vector2(21 * totalLevel, totalLevelLeft.offsetMax.y);
        }
        else
        {
            totalLevelLeft.offsetMax = new Vector2(105, totalLevelLeft.offsetMax.y);
            totalLevelRight.offsetMax = new Vector2(105 - 21 * (totalLevel - 5), totalLevelRight.offsetMax.y);
        }

        if (!isLocked)
        {
            ShowUnlockedItem();
        }
        else
        {
            // Locked layout: shows the lock, the unlock level and the unlock button, hides the
            // gameplay widgets and dims the image.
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

        // Equipped status comes from the current-guns list and is applied after either layout,
        // hiding the equip button.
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

        // The preview in the details dialog is dimmed when the gun is not in the inventory,
        // matching the locked tile.
        Color spriteColor = Color.white;
        if (!DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Exists(wp => wp.id == itemID))
        {
            spriteColor = new Color(0, 0, 0, .5f);
        }

        DetailsDialogParam parameter = new DetailsDialogParam(configWeapon.name_info, configWeapon.description, sprite, showDetails.transform.position, spriteColor);
        
        DialogManager.Show(DialogIndex.DetailsDialog, parameter);
    }

    public override void ShowUnlockedItem()
    {
        base.ShowUnlockedItem();
        totalBullets.gameObject.SetActive(true);
    }

    public override void UnlockItem()
    {
        // Gold is deducted first; everything visible happens in the UnlockWeapon callback after
        // the save.
        if (DataController.instance.PlayerDataInstance.inventory.gold >= costUnlock)
        {
            string eventName = "BuyWeapon";
            Analytics.CustomEvent(eventName, new Dictionary<string, object> { { "WeaponId", itemID } });

            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[0]);
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[1]);

            DataController.instance.AddGold(-costUnlock, () =>
            {
                StartGameManager.instance.left.UpdateGoldText();
            });
            // Every unlock adds one to the "Man Of Steel" achievement and saves achievements
            // before the tile is revealed.
            DataController.instance.UnlockWeapon(itemID, () =>  {
                
                // Achievement
                AchievementManager.instance.AddProgressToAchievement("Man Of Steel", 1);
                DataController.instance.SaveAchievement();

                ShowUnlockedItem();
                itemNameObject.transform.DOPunchRotation(itemNameObject.transform.position, .5f, 5, 1);

                // When the number of owned guns reaches the number of weapon config records, "The
                // Gun Collection" also gets progress and is saved.
                if (DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Count >= ConfigManager.configWeapon.records.Count)
                {
                    AchievementManager.instance.AddProgressToAchievement("The Gun Collection", 1);
                    DataController.instance.SaveAchievement();
                }
            });
                    
        }
        else
        {
            // Listed effect 4 is the not-enough-gold sound; the dialog is anchored at the unlock
            // object.
            SoundAudioManager.instance.EffectSFXPlaySingle(SoundAudioManager.instance.listEffectAudio[4]);

            BuyGoldDialogParam parameter = new BuyGoldDialogParam(unlockObject.transform.position);

            DialogManager.Show(DialogIndex.BuyGoldStoreDialog, parameter);
        }

        // The base UnlockItem runs whether or not the purchase succeeded.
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
            // After the saved upgrade, the level goes up by one and the next upgrade price is read
            // from the cost entry at the new level.
            DataController.instance.UpgradeWeapon(itemID, () =>
            {
                CurrentLevel++;
                CostToUpgrade = configWeapon.GetCostToUpdateDamage()[CurrentLevel].cost;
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
            DataController.instance.BuyBulletWeapon(itemID, () => {
                // Takes the saved bullet total rather than adding locally, then recomputes the
                // price from the current clip-size level, or 0 once the cap is reached.
                CurrentTotalBullet = DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Find(wp => wp.id == itemID).totalCurrentBullets; ;
                CostToBuyBullet = CurrentTotalBullet < configWeapon.maxBullets ? configWeapon.GetCostToUpgradeClipSize()[DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.Find(wp => wp.id == itemID).level_numberOfBullets].cost + configWeapon.costToBuyBullets : 0;
                // For each equipped gun, reads the gun id in the inventory slot at the same index,
                // finds that gun in the saved inventory and refreshes the slot's bullet display.
                for (int i = 0; i < DataController.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent.Count; i++)
                {
                    int inventoryIndex = DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun.FindIndex(wp => wp.id == shopControl.center.weaponTab.weaponInven.listInventorySlot[i].itemId);
                    int amountBullet = DataController.instance.PlayerDataInstance.inventory.gunsInventory.lsGun[inventoryIndex].totalCurrentBullets;
                    shopControl.center.weaponTab.weaponInven.listInventorySlot[i].UpdateTotalBullet(amountBullet);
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
    /// Saves the equip with this gun's priority first, then runs the base logic. The callback
    /// refreshes the centre weapon tab and the right inventory panel.
    /// </summary>
    public override void EquipItem()
    {
        DataController.instance.EquipWeapon(itemID, itemPriority, () =>
        {
            shopControl.center.weaponTab.CheckWeapon();
            shopControl.right.weaponInventory.SetupInventoryWeapon();
        });

        base.EquipItem();
    }

    /// <summary>
    /// Same order as EquipItem: the saved unequip with the priority, the two panel refreshes in its
    /// callback, then the base logic.
    /// </summary>
    public override void UnEquipItem()
    {
        DataController.instance.UnEquipWeapon(itemID, itemPriority, () =>
        {
            shopControl.center.weaponTab.CheckWeapon();
            shopControl.right.weaponInventory.SetupInventoryWeapon();
        });

        base.UnEquipItem();
    }
}
