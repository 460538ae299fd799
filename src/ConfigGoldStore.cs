using System;
using System.Collections.Generic;

[Serializable]
public class ConfigGoldStore
{
    public List<ConfigGoldStoreRecord> records;

    public ConfigGoldStoreRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigGoldStoreRecord
{
    public int id;
    public string name;
    public string nameInfo;
    public int goldCanBuy;
    public float cost;
}
