using System;
using System.Collections.Generic;
using TalveRa.Common;

/// <summary>Everything saved for a player: in the database under the player's id, and locally on quit.</summary>
[Serializable]
public class PlayerData
{
    public long versionData;
    public PlayerProgress progress = new PlayerProgress();
    public PlayerInventory inventory = new PlayerInventory();
    public PlayerInfo info = new PlayerInfo();
    public AchievementData achievementData = new AchievementData();
    public DateTimeData dateTimeData = new DateTimeData();
    public PlayerSetting setting = new PlayerSetting();
}

[Serializable]
public class PlayerProgress
{
    public int current_missionID = 2;
    public int temp_missionID;
    public bool isEndTutorial;
    public bool isWatchAds = true;
    public bool isBuyIAP;
    public EnemyWatch enemyWatchID = new EnemyWatch();
    public EndChap endChap = new EndChap();
}

[Serializable]
public class EnemyWatch
{
    public List<int> listEnemyWatchID = new List<int>();
}

[Serializable]
public class EndChap
{
    public List<bool> lsEndChap = new List<bool>();
}

[Serializable]
public class PlayerInventory
{
    public int gold;
    public int potion;
    public float energy = 5;
    public GunsInventory gunsInventory = new GunsInventory();
    public ItemsInventory itemsInventory = new ItemsInventory();
    public DefendersInventory defendersInventory = new DefendersInventory();
}

[Serializable]
public class GunsInventory
{
    public List<GunData> lsGun = new List<GunData> { PlayerInfo.DefaultGun() };
}

[Serializable]
public class ItemsInventory
{
    public List<ItemData> lsItem = new List<ItemData>();
}

[Serializable]
public class DefendersInventory
{
    public List<DefenceData> lsDefence = new List<DefenceData>();
}

[Serializable]
public class PlayerInfo
{
    public string timeActive = DateTime.UtcNow.ToString();
    public GunsInfo gunsInfo = new GunsInfo();
    public ItemsInfo itemsInfo = new ItemsInfo();
    public DefendersInfo defendersInfo = new DefendersInfo();

    /// <summary>The gun every player starts with, owned and equipped: id 1, whose ammo does not run out.</summary>
    public static GunData DefaultGun()
    {
        return new GunData { id = 1, level_damage = 1, level_numberOfBullets = 1, totalCurrentBullets = 9999999 };
    }
}

[Serializable]
public class GunsInfo
{
    public List<GunData> lsGunCurrent = new List<GunData> { PlayerInfo.DefaultGun() };
}

[Serializable]
public class ItemsInfo
{
    public List<ItemData> lsItemCurrent = new List<ItemData>();
}

[Serializable]
public class DefendersInfo
{
    public List<DefenceData> lsDefenceCurrent = new List<DefenceData>();
}

[Serializable]
public class PlayerSetting
{
    public float musicVolume = 1f;
    public float soundVolume = 1f;
}
