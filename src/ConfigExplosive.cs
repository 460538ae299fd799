using System;
using System.Collections.Generic;

[Serializable]
public class ConfigExplosive
{
    public List<ConfigExplosiveRecord> records;

    public ConfigExplosiveRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigExplosiveRecord
{
    public int id;
    public string name;
    public string name_info;
    public string description;
    public int episodeCanBeUnlocked;
    public int levelCanBeUnlocked;
    public int costToUnlock;
    public int costToBuy;
    public int maxAmount;
    public List<ConfigExplosiveDamage> costToUpdateDamage;

    /// <summary>
    /// Damage levels by level number, 1 to Count (level_damage starts at 1).
    /// </summary>
    public Dictionary<int, ConfigExplosiveDamage> GetCostToUpdateDamage()
    {
        Dictionary<int, ConfigExplosiveDamage> levels = new Dictionary<int, ConfigExplosiveDamage>();
        for (int i = 0; i < costToUpdateDamage.Count; i++)
        {
            levels.Add(i + 1, costToUpdateDamage[i]);
        }
        return levels;
    }
}

/// <summary>
/// One damage level; cost is the price of the next level (0 at the last).
/// </summary>
[Serializable]
public class ConfigExplosiveDamage
{
    public int damage;
    public int damageEffect;
    public float timeEffect;
    public float radiusEffect;
    public int cost;
}
