using System;
using System.Collections.Generic;

[Serializable]
public class ConfigDaily
{
    public List<ConfigDailyRecord> records;

    public ConfigDailyRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigDailyRecord
{
    public int id;
    public ConfigDailyDataRecords dailyData;

    public ConfigDailyDataRecords GetDailyDataRecords()
    {
        return dailyData;
    }
}

[Serializable]
public class ConfigDailyDataRecords
{
    public List<ConfigDailyData> listDaily;
}

/// <summary>
/// The daily mission button of an episode: the mission progress that opens it and its place on the map.
/// </summary>
[Serializable]
public class ConfigDailyData
{
    public int id;
    public int posX;
    public int posY;
}
