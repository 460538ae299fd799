using System;

/// <summary>Paths of the player's record in the database, and the receipt server's address.</summary>
public static class URLConfig
{
    public const string USERS = "users";
    public const string PLAYER_PROGRESS = "progress";
    public const string CURRENT_MISSION_ID = "progress/current_missionID";
    public const string IS_END_TUTORIAL = "progress/isEndTutorial";
    public const string IS_BUY_IAP = "progress/isBuyIAP";
    public const string LIST_ENEMY_WATCH_ID = "progress/enemyWatchID";
    public const string LIST_END_CHAP = "progress/endChap";
    public const string PLAYER_INVENTORY = "inventory";
    public const string GOLD = "inventory/gold";
    public const string POTION = "inventory/potion";
    public const string ENERGY = "inventory/energy";
    public const string LIST_INVENTORY_GUN = "inventory/gunsInventory";
    public const string LIST_INVENTORY_ITEM = "inventory/itemsInventory";
    public const string LIST_INVENTORY_DEFENDER = "inventory/defendersInventory";
    public const string PLAYER_INFO = "info";
    public const string TIME_ACTIVE = "info/timeActive";
    public const string LIST_INFO_GUN = "info/gunsInfo";
    public const string LIST_INFO_ITEM = "info/itemsInfo";
    public const string LIST_INFO_DEFENDER = "info/defendersInfo";
    public const string ACHIEVEMENT = "achievementData";
    public const string DATE_TIME_DATA = "dateTimeData";
    public const string LAST_TIME_OUT = "dateTimeData/lastTimeOut";
    public const string NUMBER_DAY = "dateTimeData/numberOfDaysInARow";
    public const string LAST_DATE_REWARD = "dateTimeData/lastDateReward";
    public const string SETTING = "setting";

    /// <summary>The receipt server (no trailing slash): the setting RECEIPT_SERVER_URL, else this machine.</summary>
    public static string ROOT_LOCAL_URL
    {
        get
        {
            string url = Environment.GetEnvironmentVariable("RECEIPT_SERVER_URL");
            return string.IsNullOrEmpty(url) ? "http://localhost:8080" : url.TrimEnd('/');
        }
    }
}
