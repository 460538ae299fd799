using TalveRa.Defence;
using UnityEngine;

/// <summary>
/// The game's config tables, read once from Resources/Config/<tableName>.
/// </summary>
public static class ConfigManager
{
    public static ConfigDefault configDefault;
    public static ConfigTips configTips;
    public static ConfigEpisode configEpisode;
    public static ConfigDaily configDaily;
    public static ConfigAchievement configAchievement;
    public static ConfigGoldStore configGoldStore;
    public static ConfigNeedleStore configNeedleStore;
    public static ConfigWeapon configWeapon;
    public static ConfigExplosive configExplosive;
    public static ConfigDefence configDefence;
    public static ConfigEnemy configEnemy;
    public static ConfigLayer configLayer;
    public static ConfigMission configMission;
    public static ConfigWave configWave;

    static ConfigManager()
    {
        configDefault = Load<ConfigDefault>("configDefault");
        configTips = Load<ConfigTips>("configTips");
        configEpisode = Load<ConfigEpisode>("configEpisode");
        configDaily = Load<ConfigDaily>("configDaily");
        configAchievement = Load<ConfigAchievement>("configAchievement");
        configGoldStore = Load<ConfigGoldStore>("configGoldStore");
        configNeedleStore = Load<ConfigNeedleStore>("configNeedleStore");
        configWeapon = Load<ConfigWeapon>("configWeapon");
        configExplosive = Load<ConfigExplosive>("configExplosive");
        configDefence = Load<ConfigDefence>("configDefence");
        configEnemy = Load<ConfigEnemy>("configEnemy");
        configLayer = Load<ConfigLayer>("configLayer");
        configMission = Load<ConfigMission>("configMission");
        configWave = Load<ConfigWave>("configWave");
    }

    private static T Load<T>(string tableName)
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Config/" + tableName);
        return JsonUtility.FromJson<T>(textAsset.text);
    }
}
