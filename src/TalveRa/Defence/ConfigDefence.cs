using System;
using System.Collections.Generic;

namespace TalveRa.Defence
{
    [Serializable]
    public class ConfigDefence
    {
        public List<ConfigDefenceRecord> records;

        public ConfigDefenceRecord GetRecord(int id)
        {
            return records.Find(record => record.id == id);
        }
    }

    /// <summary>
    /// A defence. The level lists are read with level_defense - 1 (0-based); cost[level] is the price of the next level.
    /// itemEquip: goes into one of the two defence slots (false: mounted when bought).
    /// </summary>
    [Serializable]
    public class ConfigDefenceRecord
    {
        public int id;
        public string name;
        public string name_info;
        public string description;
        public bool itemEquip;
        public int ep_unlock;
        public int level_unlock;
        public int money_unlock;
        public int money;
        public List<int> cost;
        public List<float> value;
        public List<float> hp;
        public List<float> attackSpeed;
        public List<float> radius;

        public List<int> GetCostRecords()
        {
            return cost;
        }

        public List<float> GetValueRecords()
        {
            return value;
        }

        public List<float> GetHPRecords()
        {
            return hp;
        }

        public List<float> GetAttackSpeedRecords()
        {
            return attackSpeed;
        }

        public List<float> GetRadiusRecords()
        {
            return radius;
        }
    }
}
