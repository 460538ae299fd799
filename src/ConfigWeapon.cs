using System;
using System.Collections.Generic;

[Serializable]
public class ConfigWeapon
{
    public List<ConfigWeaponRecord> records;

    public ConfigWeaponRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigWeaponRecord
{
    public int id;
    public string name;
    public string name_info;
    public string description;
    public int weaponPriority;
    public int episodeCanBeUnlocked;
    public int levelCanBeUnlocked;
    public int costToUnlock;
    public int maxBullets;
    public int costToBuyBullets;
    public float critRate;
    public float fillRate;
    public float timeReload;
    public float bulletSpeed;
    public float radiusEffect;
    public List<ConfigWeaponDamage> costToUpdateDamage;
    public List<ConfigWeaponClipSize> costToUpgradeClipSize;

    /// <summary>
    /// Damage levels by level number, 1 to Count (level_damage starts at 1).
    /// </summary>
    public Dictionary<int, ConfigWeaponDamage> GetCostToUpdateDamage()
    {
        Dictionary<int, ConfigWeaponDamage> levels = new Dictionary<int, ConfigWeaponDamage>();
        for (int i = 0; i < costToUpdateDamage.Count; i++)
        {
            levels.Add(i + 1, costToUpdateDamage[i]);
        }
        return levels;
    }

    /// <summary>
    /// Clip size levels by level number, 1 to Count (level_numberOfBullets starts at 1).
    /// </summary>
    public Dictionary<int, ConfigWeaponClipSize> GetCostToUpgradeClipSize()
    {
        Dictionary<int, ConfigWeaponClipSize> levels = new Dictionary<int, ConfigWeaponClipSize>();
        for (int i = 0; i < costToUpgradeClipSize.Count; i++)
        {
            levels.Add(i + 1, costToUpgradeClipSize[i]);
        }
        return levels;
    }

    /// <summary>
    /// The bullets one clip holds at the first level: what a dropped or gifted gun gives.
    /// </summary>
    public int GetClipSizeRecords()
    {
        return costToUpgradeClipSize[0].clipSize;
    }
}

/// <summary>
/// One damage level; cost is the price of the next level (0 at the last).
/// </summary>
[Serializable]
public class ConfigWeaponDamage
{
    public int damage;
    public int damageEffect;
    public float timeEffect;
    public int cost;
}

/// <summary>
/// One clip level: the bullets it adds to the clip (and that buying bullets gives) and its price.
/// </summary>
[Serializable]
public class ConfigWeaponClipSize
{
    public int clipSize;
    public int cost;
}
