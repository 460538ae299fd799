using System;
using System.Collections.Generic;

[Serializable]
public class ConfigTips
{
    public List<ConfigTipsRecord> records;

    public ConfigTipsRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigTipsRecord
{
    public int id;
    public string description;
}
