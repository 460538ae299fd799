using System;
using System.Collections.Generic;

[Serializable]
public class ConfigAchievement
{
    public List<ConfigAchievementRecord> records;

    public ConfigAchievementRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigAchievementRecord
{
    public int id;
    public string name;
    public string description;
    public int condition;
    public int reward;
    public string image;

    /// <summary>
    /// The description with the condition put in place of {0}.
    /// </summary>
    public string GetDescription()
    {
        return string.Format(description, condition);
    }
}
