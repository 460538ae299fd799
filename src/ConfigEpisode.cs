using System;
using System.Collections.Generic;

[Serializable]
public class ConfigEpisode
{
    public List<ConfigEpisodeRecord> records;

    public ConfigEpisodeRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigEpisodeRecord
{
    public int id;
    public ConfigEpisodeMissionRecords missionData;

    public ConfigEpisodeMissionRecords GetMissionDataRecords()
    {
        return missionData;
    }
}

[Serializable]
public class ConfigEpisodeMissionRecords
{
    public List<ConfigEpisodeMissionData> listMission;
}

/// <summary>
/// A mission button on the map: the mission id, its place and the enemy icon shown once cleared (0 = none).
/// </summary>
[Serializable]
public class ConfigEpisodeMissionData
{
    public int id;
    public int posX;
    public int posY;
    public int idEnemy;
}
