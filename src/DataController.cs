/*
 * Keeps the signed-in player's save data in memory and applies every gameplay change to it, such
 * as currency, unlocks, the equipped loadout, upgrades and ammo. Each change then pushes only the
 * affected section or field to the remote database through DataBaseControl, ignoring the callback
 * result. SetData must run first, because every other method dereferences PlayerDataInstance.
 * Owned items live in inventory lists, while equipped ones are separate copies in info lists, so
 * most mutators write the same value to both. On quit, the whole object is serialized to JSON and
 * stored locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Database;
using MiniJSON;
using UnityEngine;

public class DataController : SingletonMono<DataController>
{
    #region param

    /// <summary>
    /// Public but hidden from the Unity Inspector, so its value comes only from code.
    /// </summary>
    [HideInInspector]
    public int caseCondition;

    #endregion

    #region param

    /// <summary>
    /// Null until SetData assigns it. Outside this class it is read-only, and every mutator below
    /// assumes it has been set.
    /// </summary>
    public PlayerData PlayerDataInstance { get; private set; }

    #endregion

    #region init

    /// <summary>
    /// Only starts AuthenticationControl. PlayerDataInstance is not touched here and keeps its
    /// current value until SetData is called.
    /// </summary>
    public void InitData()
    {
        SingletonMono<AuthenticationControl>.instance.Init();
    }

    /// <summary>
    /// The order matters: null lists are replaced first, because the tutorial check and the full
    /// upload that follow assume a complete object.
    /// </summary>
    public void SetData(PlayerData _playerData)
    {
        Debug.Log("Set Data");
        PlayerDataInstance = _playerData;
        CheckNullObject();
        // Passes true when the tutorial has not been finished, i.e. the negation of isEndTutorial.
        SingletonMono<StartGameManager>.instance.InitDataCompleted(!PlayerDataInstance.progress.isEndTutorial);
        
        // Uploads the whole normalized object, so lists created by CheckNullObject are written
        // remotely too.
        SaveAll();
    }
    
    /// <summary>
    /// Unity invokes this when the application quits, so the local copy reflects the latest
    /// in-memory state.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveDataWhenOffline();
    }

    /// <summary>
    /// Stamps the data with the current Unix time in whole seconds and writes it only locally, not
    /// to the database.
    /// </summary>
    private void SaveDataWhenOffline()
    {
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
        // Truncates the fractional seconds, e.g. 1234.9 becomes 1234.
        long time_out = (long) timestamp;

        // versionData and lastTimeOut receive the same value, so both mark the moment of quitting.
        PlayerDataInstance.versionData = time_out;
        PlayerDataInstance.dateTimeData.lastTimeOut = time_out;

        // JsonUtility serializes only fields Unity can serialize, so anything else on PlayerData
        // is not kept in the local copy.
        string serializedData = JsonUtility.ToJson(PlayerDataInstance);

        // Save local
        ES2.Save(serializedData, "playerlocal?encrypt=true&password=" + SystemInfo.deviceUniqueIdentifier);
    }

    #endregion

    #region save data 

    /// <summary>
    /// An empty path makes this write target the user's root with the whole PlayerData. The
    /// callback ignores success, so failures are not reported from here.
    /// </summary>
    public void SaveAll()
    {
        // Object writes pass a whole section, and value writes pass one field under a URLConfig
        // path; every Save method below follows one of these two forms.
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(String.Empty, PlayerDataInstance, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }

    public void SaveProgress()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.PLAYER_PROGRESS, PlayerDataInstance.progress, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }

    public void SaveCurrentMissionID()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.CURRENT_MISSION_ID, PlayerDataInstance.progress.current_missionID, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveEndTutorial()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.IS_END_TUTORIAL, PlayerDataInstance.progress.isEndTutorial, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveBuyIAP()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.IS_BUY_IAP, PlayerDataInstance.progress.isBuyIAP, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveEnemyWatchID()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_ENEMY_WATCH_ID, PlayerDataInstance.progress.enemyWatchID, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveEndChap()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_END_CHAP, PlayerDataInstance.progress.endChap, delegate(bool isSuccess, DataSnapshot dataSnapshot) {});
    }

    public void SaveIventory()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.PLAYER_INVENTORY, PlayerDataInstance.inventory, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveGold()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.GOLD, PlayerDataInstance.inventory.gold, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }

    public void SavePotion()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.POTION, PlayerDataInstance.inventory.potion, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    /// <summary>
    /// Issues two separate writes: first the current Unix time as lastTimeOut, then the energy
    /// value. Neither waits for the other.
    /// </summary>
    public void SaveEnergy()
    {
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;

        // Goes through the singleton instance rather than this object, and overwrites the local
        // timestamp before it is saved.
        SingletonMono<DataController>.instance.PlayerDataInstance.dateTimeData.lastTimeOut = (long) timestamp;
        SingletonMono<DataController>.instance.SaveLastTimeOut();
        
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.ENERGY, PlayerDataInstance.inventory.energy, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveInfo()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.PLAYER_INFO, PlayerDataInstance.info, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveTimeActive()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.TIME_ACTIVE, PlayerDataInstance.info.timeActive, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    /// <summary>
    /// Each of the three calls sends two writes (the inventory list and the equipped info), so this
    /// issues six database updates.
    /// </summary>
    public void SaveInventoryAndInfo()
    {
        SaveGun();
        SaveItem();
        SaveDefender();
    }

    /// <summary>
    /// Saves both gun lists, because most gun mutators change the inventory entry and its equipped
    /// copy together.
    /// </summary>
    public void SaveGun()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_INVENTORY_GUN, PlayerDataInstance.inventory.gunsInventory, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_INFO_GUN, PlayerDataInstance.info.gunsInfo, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }

    public void SaveItem()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_INVENTORY_ITEM, PlayerDataInstance.inventory.itemsInventory, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_INFO_ITEM, PlayerDataInstance.info.itemsInfo, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }

    public void SaveDefender()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_INVENTORY_DEFENDER, PlayerDataInstance.inventory.defendersInventory, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.LIST_INFO_DEFENDER, PlayerDataInstance.info.defendersInfo, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }

    public void SaveAchievement()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.ACHIEVEMENT, PlayerDataInstance.achievementData, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveDateTimeData()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.DATE_TIME_DATA, PlayerDataInstance.dateTimeData, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveLastTimeOut()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.LAST_TIME_OUT, PlayerDataInstance.dateTimeData.lastTimeOut, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveNumberDay()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.NUMBER_DAY, PlayerDataInstance.dateTimeData.numberOfDaysInARow, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveLastDateReward()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserValue(URLConfig.LAST_DATE_REWARD, PlayerDataInstance.dateTimeData.lastDateReward, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    
    public void SaveSetting()
    {
        SingletonMono<DataBaseControl>.instance.OnUpdateUserObject(URLConfig.SETTING, PlayerDataInstance.setting, delegate(bool isSuccess, DataSnapshot dataSnapshot) { });
    }
    #endregion
    #region check 

    /// <summary>
    /// Replaces only null lists with empty ones. The containers holding them (info, inventory,
    /// progress, achievementData and their sub-objects) must already be non-null, or the first
    /// check throws.
    /// </summary>
    void CheckNullObject()
    {
        if (PlayerDataInstance.info.gunsInfo.lsGunCurrent == null)
        {
            PlayerDataInstance.info.gunsInfo.lsGunCurrent = new List<GunData>();
        }
        
        if (PlayerDataInstance.info.itemsInfo.lsItemCurrent == null)
        {
            PlayerDataInstance.info.itemsInfo.lsItemCurrent = new List<ItemData>();
        }
        
        if (PlayerDataInstance.info.defendersInfo.lsDefenceCurrent == null)
        {
            PlayerDataInstance.info.defendersInfo.lsDefenceCurrent = new List<DefenceData>();
        }
        
        if (PlayerDataInstance.inventory.gunsInventory.lsGun == null)
        {
            PlayerDataInstance.inventory.gunsInventory.lsGun = new List<GunData>();
        }
        
        if (PlayerDataInstance.inventory.itemsInventory.lsItem == null)
        {
            PlayerDataInstance.inventory.itemsInventory.lsItem = new List<ItemData>();
        }
        
        if (PlayerDataInstance.inventory.defendersInventory.lsDefence == null)
        {
            PlayerDataInstance.inventory.defendersInventory.lsDefence = new List<DefenceData>();
        }
        
        if (PlayerDataInstance.progress.enemyWatchID.listEnemyWatchID == null)
        {
            PlayerDataInstance.progress.enemyWatchID.listEnemyWatchID = new List<int>();
        }
        
        if (PlayerDataInstance.progress.endChap.lsEndChap == null)
        {
            PlayerDataInstance.progress.endChap.lsEndChap = new List<bool>();
        }
        
        if (PlayerDataInstance.achievementData.listAchievementProgress == null)
        {
            PlayerDataInstance.achievementData.listAchievementProgress = new List<AchievementProgress>();
        }
    }

    #endregion

    #region update data

    #region mission
    /// <summary>
    /// update progess next mission
    /// </summary>
    public void UpdateProgessMission(int idMission)
    {
        // Overwrites the current mission id with no comparison, so a lower id moves progress
        // backwards.
        PlayerDataInstance.progress.current_missionID = idMission;
        SaveCurrentMissionID();
    }

    #endregion

    #region gold
    
    /// <summary>
    /// AddGold
    /// </summary>
    public void AddGold(int amount, Action callback)
    {
        // No bounds check, so a negative amount subtracts and gold can go below zero.
        PlayerDataInstance.inventory.gold += amount;
        
        // The callback runs before the save is requested, so UI updates do not wait on the
        // database.
        if (callback != null)
            callback();

        SaveGold();
    }
    
    /// <summary>
    /// AddPotion
    /// </summary>
    public void AddPotion(int amount, Action callback)
    {
        // Same pattern as AddGold: no bounds check, callback first, then only the potion field is
        // saved.
        PlayerDataInstance.inventory.potion += amount;
        
        if (callback != null)
            callback();

        SavePotion();
    }
    #endregion

    #region un lock

    /// <summary>
    /// Unlock Weapon
    /// </summary>

    public void UnlockWeapon(int idWeapon, Action callback)
    {
        // A new gun starts at damage level 1, clip level 1 and zero bullets. No check for an
        // existing entry, so unlocking the same id twice adds two entries.
        GunData wpData = new GunData();
        wpData.id = idWeapon;
        wpData.level_damage = 1;
        wpData.level_numberOfBullets = 1;
        wpData.totalCurrentBullets = 0;
        PlayerDataInstance.inventory.gunsInventory.lsGun.Add(wpData);
        if (callback != null)
            callback();

        SaveGun();
    }

    /// <summary>
    /// Unlock Explosive
    /// </summary>
    public void UnlockExplosive(int idExplosive, Action callback)
    {
        // A new explosive starts at damage level 1 with amount 0, appended without a duplicate
        // check.
        ItemData explosiveData = new ItemData();
        explosiveData.id = idExplosive;
        explosiveData.level_damage = 1;
        explosiveData.amount = 0;
        PlayerDataInstance.inventory.itemsInventory.lsItem.Add(explosiveData);
        if (callback != null)
            callback();

        SaveItem();
    }

    /// <summary>
    /// Unlock Defense
    /// </summary>
    public void UnlockDefense(int idDefense, Action callback)
    {
        // Unlocked defences start at level 0. BuyBulletDefense later sets level 1 and marks them
        // purchased.
        DefenceData defenseData = new DefenceData();
        defenseData.id = idDefense;
        defenseData.level_defense = 0;
        PlayerDataInstance.inventory.defendersInventory.lsDefence.Add(defenseData);
        if (callback != null)
            callback();

        SaveDefender();
    }
    #endregion

    #region Equip
    /// <summary>
    ///  Equip Weapon after upgrade
    /// </summary>
    public void EquipWeapon(int idWeapon, int itemPriority, Action callback)
    {
        // The id must exist in the inventory. Find returns null otherwise, and the copy below
        // throws.
        GunData gunData = PlayerDataInstance.inventory.gunsInventory.lsGun.Find(gun => gun.id == idWeapon);
        
        //  BK
        GunData equippedData = new GunData();
        // The equipped entry is a field-by-field copy, so later changes to the inventory entry do
        // not show up in it. This is why the upgrade and buy methods also write to the equipped
        // copy.
        equippedData.id = gunData.id;
        equippedData.level_damage = gunData.level_damage;
        equippedData.level_numberOfBullets = gunData.level_numberOfBullets;
        equippedData.totalCurrentBullets = gunData.totalCurrentBullets;

        // Priority 0 replaces slot 0 and requires the list to be non-empty. Priority 1 uses slots
        // up to index 2, and any other priority changes nothing but still saves.
        if (itemPriority == 0)
        {
            PlayerDataInstance.info.gunsInfo.lsGunCurrent.RemoveAt(0);
            PlayerDataInstance.info.gunsInfo.lsGunCurrent.Insert(0, equippedData);
        }
        else if (itemPriority == 1)
        {
            // With 0–2 guns equipped the copy is appended. With exactly 3, slot 2 is replaced.
            // With more than 3, nothing changes.
            if (PlayerDataInstance.info.gunsInfo.lsGunCurrent.Count < 3)
            {
                PlayerDataInstance.info.gunsInfo.lsGunCurrent.Add(equippedData);
            }
            else if (PlayerDataInstance.info.gunsInfo.lsGunCurrent.Count == 3)
            {
                PlayerDataInstance.info.gunsInfo.lsGunCurrent.RemoveAt(2);
                PlayerDataInstance.info.gunsInfo.lsGunCurrent.Insert(2, equippedData);
            }
        }

        if (callback != null)
            callback();

        SaveGun();
    }

    /// <summary>
    ///  Equip Exp
    /// </summary>
    public void EquipExplosive(int idExplosive, Action callback)
    {
        // The id must be in the inventory, since a missing id makes Find return null and the copy
        // throw.
        ItemData explosiveData = PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == idExplosive);

        //  BK
        ItemData equippedData = new ItemData();
        equippedData.id = explosiveData.id;
        equippedData.level_damage = explosiveData.level_damage;
        equippedData.amount = explosiveData.amount;

        // Up to four explosives can be equipped. Below that the copy is appended, and at exactly
        // four the last slot (index 3) is replaced.
        if (PlayerDataInstance.info.itemsInfo.lsItemCurrent.Count < 4)
        {
            PlayerDataInstance.info.itemsInfo.lsItemCurrent.Add(equippedData);
        }
        else if (PlayerDataInstance.info.itemsInfo.lsItemCurrent.Count == 4)
        {
            PlayerDataInstance.info.itemsInfo.lsItemCurrent.RemoveAt(3);
            PlayerDataInstance.info.itemsInfo.lsItemCurrent.Insert(3, equippedData);
        }

        if (callback != null)
            callback();

        SaveItem();
    }

    /// <summary>
    ///  Equip Defense
    /// </summary>
    public void EquipDefense(int idDefense, Action callback)
    {
        DefenceData defenseData = PlayerDataInstance.inventory.defendersInventory.lsDefence.Find(defence => defence.id == idDefense);

        //  BK
        DefenceData equippedData = new DefenceData();
        equippedData.id = defenseData.id;
        equippedData.level_defense = defenseData.level_defense;

        // Counts only the equipped defences whose config record has itemEquip set. Other defences
        // do not use up one of the two slots.
        List<DefenceData> itemEquiped = new List<DefenceData>();
        for (int i = 0; i < PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Count; i++)
        {
            ConfigDefenceRecord defenceRecord = ConfigManager.configDefence.GetRecord(PlayerDataInstance.info.defendersInfo.lsDefenceCurrent[i].id);
            if (defenceRecord.itemEquip)
            {
                itemEquiped.Add(PlayerDataInstance.info.defendersInfo.lsDefenceCurrent[i]);
            }
        }

        // Example: equipped [A(itemEquip), B(not), C(itemEquip)] gives two counted entries, so C
        // is removed and the new copy is appended, leaving [A, B, new].
        if (itemEquiped.Count < 2)
        {
            PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Add(equippedData);
        }
        else if (itemEquiped.Count >= 2)
        {
            PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Remove(itemEquiped[1]);
            PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Add(equippedData);
        }

        if (callback != null)
            callback();

        SaveDefender();
    }

    #endregion

    #region unequip
    /// <summary>
    ///  Unequip weapon
    /// </summary>
    public void UnEquipWeapon(int idWeapon, int itemPriority, Action callback)
    {
        // Only priority 1 guns can be unequipped, which keeps the slot-0 weapon in place. Every
        // entry with that id is removed, but the save happens for any priority.
        if (itemPriority == 1)
        {
            PlayerDataInstance.info.gunsInfo.lsGunCurrent.RemoveAll(wp => wp.id == idWeapon);
            if (callback != null)
                callback();
        }
        SaveGun();
    }

    /// <summary>
    ///  UnEquip Explosive
    /// </summary>
    public void UnEquipExplosive(int idExplosive, Action callback)
    {
        // Removes every equipped entry with this id. If none match, nothing changes, and the
        // callback and save still run.
        PlayerDataInstance.info.itemsInfo.lsItemCurrent.RemoveAll(item => item.id == idExplosive);

        if (callback != null)
            callback();

        SaveItem();
    }

    /// <summary>
    ///  UnEquip Defense
    /// </summary>
    public void UnEquipDefense(int idDefense, Action callback)
    {
        // The callback is invoked without a null check, so callers must pass one.
        PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.RemoveAll(defence => defence.id == idDefense);

        callback();
        
        SaveDefender();
    }

    #endregion

    #region upgrade

    /// <summary>
    /// Upgrade Weapon
    /// </summary>
    public void UpgradeWeapon(int idWeapon, Action callback)
    {
        // Raises the inventory level by one and, if the gun is equipped, copies the new level to
        // the first equipped entry with that id.
        GunData gunData = PlayerDataInstance.inventory.gunsInventory.lsGun.Find(gun => gun.id == idWeapon);

        gunData.level_damage++;

        // FindIndex and Find each scan the list. Find returns the first match, so only that
        // equipped copy is updated.
        if (PlayerDataInstance.info.gunsInfo.lsGunCurrent.FindIndex(gun => gun.id == idWeapon) >= 0)
        {
            GunData equippedGun = PlayerDataInstance.info.gunsInfo.lsGunCurrent.Find(gun => gun.id == idWeapon);
            equippedGun.level_damage = gunData.level_damage;
        }

        callback();
        SaveGun();
    }

    /// <summary>
    /// Upgrade Explosive
    /// </summary>
    public void UpgradeExplosive(int idExplosive, Action callback)
    {
        // Same as UpgradeWeapon, but for explosive damage level.
        ItemData explosiveData = PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == idExplosive);

        explosiveData.level_damage++;

        if (PlayerDataInstance.info.itemsInfo.lsItemCurrent.FindIndex(item => item.id == idExplosive) >= 0)
        {
            ItemData equippedExplosive = PlayerDataInstance.info.itemsInfo.lsItemCurrent.Find(item => item.id == idExplosive);
            equippedExplosive.level_damage = explosiveData.level_damage;
        }

        callback();
        SaveItem();
    }

    /// <summary>
    /// Upgrade Defense
    /// </summary>
    public void UpgradeDefense(int idDefense, Action callback)
    {
        // Same as UpgradeWeapon, but for defence level.
        DefenceData defenseData = PlayerDataInstance.inventory.defendersInventory.lsDefence.Find(defence => defence.id == idDefense);

        defenseData.level_defense++;

        if (PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.FindIndex(defence => defence.id == idDefense) >= 0)
        {
            DefenceData equippedDefense = PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Find(defence => defence.id == idDefense);
            equippedDefense.level_defense = defenseData.level_defense;
        }

        callback();
        SaveDefender();
    }
    #endregion

    #region buy
    /// <summary>
    /// Buy bullet weapon
    /// </summary>
    public void BuyBulletWeapon(int idWeapon, Action callback)
    {
        // The config record supplies maxBullets and the clip-size table. Both the config record
        // and the owned gun must exist for this id.
        ConfigWeaponRecord wp = ConfigManager.configWeapon.GetRecord(idWeapon);
        GunData gunData = PlayerDataInstance.inventory.gunsInventory.lsGun.Find(gun => gun.id == idWeapon);

        // Raises the clip level by one while it is below the table's entry count. The new level
        // then indexes the table to get the bullets bought.
        if (gunData.level_numberOfBullets < wp.GetCostToUpgradeClipSize().Count)
        {
            gunData.level_numberOfBullets++;
        }

        // Refills toward maxBullets without exceeding it. Example: max 100, current 90, clip 20
        // gives 10 ≤ 20, so the total becomes 100. With current 50, 50 > 20, so it becomes 70.
        if ((wp.maxBullets - gunData.totalCurrentBullets) <= wp.GetCostToUpgradeClipSize()[gunData.level_numberOfBullets].clipSize)
        {
            gunData.totalCurrentBullets = wp.maxBullets;
        }
        else
        {
            gunData.totalCurrentBullets += wp.GetCostToUpgradeClipSize()[gunData.level_numberOfBullets].clipSize;
        }

        // Mirrors both the bullet total and the clip level to the equipped copy, if the gun is
        // equipped.
        if (PlayerDataInstance.info.gunsInfo.lsGunCurrent.FindIndex(gun => gun.id == idWeapon) >= 0)
        {
            GunData equippedGun = PlayerDataInstance.info.gunsInfo.lsGunCurrent.Find(gun => gun.id == idWeapon);
            equippedGun.totalCurrentBullets = gunData.totalCurrentBullets;
            equippedGun.level_numberOfBullets = gunData.level_numberOfBullets;
        }

        if (callback != null)
            callback();

        SaveGun();
    }

    /// <summary>
    /// Buy Bullet explosive
    /// </summary>
    public void BuyBulletExplosive(int idExplosive, Action callback)
    {
        // Each purchase adds exactly one to the owned amount, which is then mirrored to the
        // equipped copy if present.
        ItemData explosiveData = PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == idExplosive);

        ////  bomb wil increase 1
        explosiveData.amount++;

        if (PlayerDataInstance.info.itemsInfo.lsItemCurrent.FindIndex(item => item.id == idExplosive) >= 0)
        {
            ItemData equippedExplosive = PlayerDataInstance.info.itemsInfo.lsItemCurrent.Find(item => item.id == idExplosive);
            equippedExplosive.amount = explosiveData.amount;
        }

        if (callback != null)
            callback();

        SaveItem();
    }

    /// <summary>
    /// Buy Bullet Defense
    /// </summary>
    public void BuyBulletDefense(int idDefense, bool equipItem, Action callback)
    {
        DefenceData defenseData = PlayerDataInstance.inventory.defendersInventory.lsDefence.Find(defence => defence.id == idDefense);

        // Sets level 1 rather than incrementing, so repeated purchases do not raise the level.
        defenseData.level_defense = 1;
        defenseData.purchased = true;

        // Appends a fresh equipped copy directly, without the itemEquip two-slot count that
        // EquipDefense applies or a check for an existing entry.
        if (equipItem)
        {
            DefenceData equippedDefense = new DefenceData();
            equippedDefense.id = idDefense;
            equippedDefense.level_defense = 1;
            PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Add(equippedDefense);
        }

        if (callback != null)
            callback();

        SaveDefender();
    }

    #endregion

    #region decrease

    /// <summary>
    /// Decrease Bullet weapon
    /// </summary>
    public void DecreaseWeaponBullet(int idWeapon)
    {
        // Both lookups run before any branch, so the gun must be both owned and equipped even when
        // the mission counter is the one decremented.
        int bulletInventory = PlayerDataInstance.inventory.gunsInventory.lsGun.Find(gun => gun.id == idWeapon).totalCurrentBullets;
        int bulletSetting = PlayerDataInstance.info.gunsInfo.lsGunCurrent.Find(gun => gun.id == idWeapon).totalCurrentBullets;

        // During a mission whose mag tracks this gun, only the mission's counter drops and saved
        // data is untouched. Otherwise both copies drop together.
        if (SingletonMono<ControlMissionManager>.instance != null && SingletonMono<ControlMissionManager>.instance.mag != null && SingletonMono<ControlMissionManager>.instance.mag.dicGun.ContainsKey(idWeapon))
        {
            SingletonMono<ControlMissionManager>.instance.mag.dicGun[idWeapon]--;
        }
        else
        {
            // Stops at zero so neither stored count goes negative. No save is requested here, so
            // the change reaches the database only on a later save.
            if (bulletInventory < 1 || bulletSetting < 1)
                return;

            PlayerDataInstance.info.gunsInfo.lsGunCurrent.Find(gun => gun.id == idWeapon).totalCurrentBullets--;
            PlayerDataInstance.inventory.gunsInventory.lsGun.Find(gun => gun.id == idWeapon).totalCurrentBullets--;

        }
    }

    /// <summary>
    /// Decrease Explosive
    /// </summary>
    public void DecreaseExplosive(int idExplosive)
    {
        // Like DecreaseWeaponBullet, both copies must exist before the branch.
        int bulletSetting = PlayerDataInstance.info.itemsInfo.lsItemCurrent.Find(item => item.id == idExplosive).amount;
        int bulletInventory = PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == idExplosive).amount;

        // The mission branch checks only that mag exists, not the key. dicExplosive must already
        // contain this id, or the indexer throws.
        if (SingletonMono<ControlMissionManager>.instance != null && SingletonMono<ControlMissionManager>.instance.mag != null)
        {
            SingletonMono<ControlMissionManager>.instance.mag.dicExplosive[idExplosive]--;
        }
        else
        {
            if (bulletSetting < 1 || bulletInventory < 1)
                return;

            PlayerDataInstance.info.itemsInfo.lsItemCurrent.Find(item => item.id == idExplosive).amount--;
            PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == idExplosive).amount--;
        }
    }
    #endregion

    #region update

    /// <summary>
    /// Update Bullet: amount + or -
    /// </summary>
    public void UpdateBullet(int id, int value)
    {
        // Adds value to the equipped and owned copies alike, with no clamping and no save. A
        // negative value subtracts.
        PlayerDataInstance.info.gunsInfo.lsGunCurrent.Find(gun => gun.id == id).totalCurrentBullets += value;
        PlayerDataInstance.inventory.gunsInventory.lsGun.Find(gun => gun.id == id).totalCurrentBullets += value;
    }

    /// <summary>
    /// Update explosive: amount + or -
    /// </summary>
    public void UpdateExplosive(int id, int value)
    {
        // Same as UpdateBullet, but for explosive amounts.
        PlayerDataInstance.info.itemsInfo.lsItemCurrent.Find(item => item.id == id).amount += value;
        PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == id).amount += value;
    }

    /// <summary>
    /// Set bullet: set value 
    /// </summary>
    public void SetBulletAmount(int id, int value)
    {
        // Overwrites both copies with the same value, so they stay equal. Nothing is saved here.
        PlayerDataInstance.info.gunsInfo.lsGunCurrent.Find(gun => gun.id == id).totalCurrentBullets = value;
        PlayerDataInstance.inventory.gunsInventory.lsGun.Find(gun => gun.id == id).totalCurrentBullets = value;
    }

    /// <summary>
    /// Set explosive: set value
    /// </summary>
    public void SetExplosiveAmount(int id, int value)
    {
        // Same as SetBulletAmount, but for explosives. The id must be both equipped and owned, or
        // Find returns null and the assignment throws.
        PlayerDataInstance.info.itemsInfo.lsItemCurrent.Find(item => item.id == id).amount = value;
        PlayerDataInstance.inventory.itemsInventory.lsItem.Find(item => item.id == id).amount = value;
    }
    #endregion

    #endregion
}
