using System;
using System.Collections.Generic;

[Serializable]
public class ConfigEnemy
{
    public List<ConfigEnemyRecord> records;

    public ConfigEnemyRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }

    /// <summary>
    /// The ids of the enemies met in the missions up to idMission (at least mission 1), in the order they first appear.
    /// </summary>
    public List<int> GetAllEnemiesByIdMission(int idMission)
    {
        List<int> enemies = new List<int>();
        int lastMission = Math.Max(idMission, 1);
        foreach (ConfigMissionRecord mission in ConfigManager.configMission.records)
        {
            if (mission.id > lastMission)
            {
                continue;
            }

            foreach (ConfigMissionWaveData waveData in mission.GetWaveDataRecords())
            {
                foreach (EnemyData enemyData in ConfigManager.configWave.GetRecord(waveData.id).GetListEnemy().listOfEnemies)
                {
                    if (!enemies.Contains(enemyData.enemyID))
                    {
                        enemies.Add(enemyData.enemyID);
                    }
                }
            }
        }
        return enemies;
    }
}

/// <summary>
/// An enemy kind; name is its prefab "Enemy/name" (and its bullets "InGame/Bullet/name" when isBullet).
/// It walks speed * 0.3 units a second and waits atk_speed seconds between attacks.
/// </summary>
[Serializable]
public class ConfigEnemyRecord
{
    public int id;
    public string name;
    public string description;
    public float HP;
    public float damage;
    public float speed;
    public float atk_speed;
    public int score;
    public bool fly;
    public bool isBullet;
    public float size;
}
