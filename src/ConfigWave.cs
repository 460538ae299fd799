using System;
using System.Collections.Generic;

[Serializable]
public class ConfigWave
{
    public List<ConfigWaveRecord> records;

    public ConfigWaveRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[Serializable]
public class ConfigWaveRecord
{
    public int id;
    public ConfigWaveListEnemy listEnemy;

    public ConfigWaveListEnemy GetListEnemy()
    {
        return listEnemy;
    }
}

/// <summary>
/// The enemies of a wave, spawned in order, with a random gap of timeBegin..timeEnd seconds between two.
/// </summary>
[Serializable]
public class ConfigWaveListEnemy
{
    public List<EnemyData> listOfEnemies;
    public float timeBegin;
    public float timeEnd;
}

[Serializable]
public class EnemyData
{
    public int enemyID;
    public int numberOfEnemies;
}
