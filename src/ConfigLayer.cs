using System;
using System.Collections.Generic;

[Serializable]
public class ConfigLayer
{
    public List<ConfigLayerRecord> records;

    public ConfigLayerRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

/// <summary>
/// The enemy lanes: how many, the y of the lowest one and the distance between two.
/// </summary>
[Serializable]
public class ConfigLayerRecord
{
    public int id;
    public int numberLine;
    public float distanceLine;
    public float minY;
}
