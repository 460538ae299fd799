using System;
using System.Collections.Generic;

[Serializable]
public class ConfigMission
{
    public List<ConfigMissionRecord> records;

    public ConfigMissionRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

/// <summary>
/// A mission. missionType: 0 normal, 1 drone, 2 survival. description follows "Episode " on screen.
/// </summary>
[Serializable]
public class ConfigMissionRecord
{
    public int id;
    public int missionType;
    public string description;
    public List<ConfigMissionWaveData> waveData;
    public ConfigMissionItemData itemData;

    public List<ConfigMissionWaveData> GetWaveDataRecords()
    {
        return waveData;
    }

    public ConfigMissionItemData GetItemDataRecords()
    {
        return itemData;
    }
}

/// <summary>
/// A wave of a mission: the configWave id and the seconds before it starts.
/// </summary>
[Serializable]
public class ConfigMissionWaveData
{
    public int id;
    public float time;
}

/// <summary>
/// Drop rates in percent: a parachute between waves, gold from a dead enemy, otherwise an item or gun.
/// </summary>
[Serializable]
public class ConfigMissionItemData
{
    public int rateParachute;
    public int rateGold;
    public int rateItem;
}
