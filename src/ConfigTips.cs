using System;
using System.Collections.Generic;

[Serializable]
public class ConfigTips
{
    public List<ConfigTipsRecord> records;
}

[Serializable]
public class ConfigTipsRecord
{
    public int id;
    public string description;
}
