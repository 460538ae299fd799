using System;
using System.Collections.Generic;

[Serializable]
public class ConfigNeedleStore
{
    public List<ConfigNeedleStoreRecord> records;

    public ConfigNeedleStoreRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigNeedleStoreRecord
{
    public int id;
    public string name;
    public string nameInfo;
    public int needleCanBuy;
    public float cost;
}
