/*
 * Runs a daily mission as a series of randomly generated waves. Init sets up the UI, defences and
 * player, subscribes to enemy deaths, builds 5 to 7 waves, totals their enemies, preloads enemy
 * bullet pools and starts the first wave. CreateNewWave advances indexWave and starts the
 * CreateNewEnemy coroutine, which spawns that wave's enemies one at a time. Each death reported to
 * CheckEnemyDie either spawns a sub-enemy or drops gold, then starts the next wave once
 * numberOfEnemiesInAWave is zero or below. After the last wave, WinRestart waits for dropped items
 * to be collected, shows the result dialog and calls Restart to stop everything.
 */
using DG.Tweening;
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the enemy ids of a wave as it starts; CreateNewWave always passes a list with exactly
/// one id.
/// </summary>
public delegate void CheckDailyEnemiesInWaveHandler(List<int> enemyIds);

public class ControlDailyMission : SingletonMono<ControlDailyMission>
{
    /// <summary>
    /// Raised by CreateNewWave before any enemy of the new wave spawns, and skipped when nothing is
    /// subscribed.
    /// </summary>
    public event CheckDailyEnemiesInWaveHandler CheckEnemiesInWaveEvent;

    [HideInInspector]
    public bool isFreeze;

    [HideInInspector]
    public int numberOfEnemiesInAWave;

    [HideInInspector]
    public int maxNumberOfEnemies;

    [HideInInspector]
    public int numberOfEnemiesSpawned;

    private GameObject goItemDrop;
    private List<WaveDailyData> listWaveData;
    private WaveDailyData currentWaveData;

    /// <summary>
    /// Starts at -1 so that the first CreateNewWave call selects wave 0.
    /// </summary>
    private int indexWave = -1;

    /// <summary>
    /// Set false by Init and true by Restart.
    /// </summary>
    public bool isStop;

    /// <summary>
    /// The order matters: listWaveData must exist before the total and the bullet pools are
    /// computed from it, and the first wave starts only after everything else is ready.
    /// </summary>
    public void Init()
    {
        SingletonMono<IngameUi>.instance.Init();
        CreateDefence();
        PlayerControl.instance.InitPlayer();

        SingletonMono<DataMissionManager>.instance.EnemyDie += new EnemyDieHandler(CheckEnemyDie);

        listWaveData = CreateMissionDailyData();
        maxNumberOfEnemies = GetTotalEnemyInMission();
        LoadEnemyBulletPrefab();
        isStop = false;
        CreateNewWave();
    }

    /// <summary>
    /// Called through DataMissionManager.EnemyDie. A non-null subEnemyAction means the dying enemy
    /// turns into another one, so a new enemy spawns and no gold drops. Suicide enemies drop
    /// nothing.
    /// </summary>
    private void CheckEnemyDie(EnemyControl enemyControl, SubEnemyAction subEnemyAction)
    {
        if (subEnemyAction != null)
        {
            CreateEnemy(enemyControl, subEnemyAction);
        }
        else
        {
            if (!enemyControl.isSuicide)
            {
                // A negative sorting order is replaced by a random one from 0 to 12, so the gold
                // item, which copies it, draws at a non-negative order.
                if(enemyControl.render.sortingOrder < 0)
                {
                    enemyControl.render.sortingOrder = UnityEngine.Random.Range(0, 13);
                }

                goItemDrop = Instantiate(Resources.Load("ItemDrop/GoldItem", typeof(GameObject))) as GameObject;
                // Gold appears 0.8 units above the enemy.
                goItemDrop.transform.position = new Vector3(enemyControl.transform.position.x, enemyControl.transform.position.y + 0.8f, enemyControl.transform.position.z);
                ItemController itemControl = goItemDrop.GetComponent<ItemController>();
                itemControl.Setup(ConfigManager.configDefault.goldDropDailyIngameValue, 100, "GoldImage", null);
                itemControl.imgItem.sortingOrder = enemyControl.render.sortingOrder;
            }
        }

        // Checked on every death, including deaths that spawned a sub-enemy.
        if (numberOfEnemiesInAWave <= 0)
        {
            CreateNewWave();
        }
    }

    /// <summary>
    /// Spawns one defence per entry in the player's current defender list.
    /// </summary>
    private void CreateDefence()
    {
        for (int i = 0; i < SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent.Count; ++i)
        {
            ConfigDefenceRecord config = ConfigManager.configDefence.GetRecord(SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent[i].id);
            // A level_defense of 1 maps to skin level 0.
            int skinLevel = SingletonMono<DataController>.instance.PlayerDataInstance.info.defendersInfo.lsDefenceCurrent[i].level_defense - 1;
            GameObject go = Instantiate(Resources.Load("Defence/" + config.name, typeof(GameObject))) as GameObject;
            DefenceControl defenceControl = go.GetComponent<DefenceControl>();
            SingletonMono<DataMissionManager>.instance.AddDefence(defenceControl);
            // Indexing lsDefence by i relies on AddDefence having just put the new defence at
            // position i.
            SingletonMono<DataMissionManager>.instance.lsDefence[i].Settup(config, skinLevel);
        }

        // Positions are set only after every defence has been added and set up.
        foreach(DefenceControl defence in SingletonMono<DataMissionManager>.instance.lsDefence)
        {
            defence.SetPosition();
        }    
    }

    /// <summary>
    /// Builds 5 to 7 waves, because the integer Random.Range excludes its upper bound. Each wave
    /// gets one random enemy type from the mission's enemy list. That type's flags decide the enemy
    /// count and waveTime, the delay between two spawns, and larger counts get shorter delays.
    /// Example: a ground non-bullet enemy of size 4 that rolls 12 enemies gets a waveTime between
    /// 0.5 and 0.75 seconds.
    /// </summary>
    private List<WaveDailyData> CreateMissionDailyData()
    {
        List<WaveDailyData> waves = new List<WaveDailyData>();

        List<int> idEnemies = ConfigManager.configEnemy.GetAllEnemiesByIdMission(SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID - 2);
        int waveLong = UnityEngine.Random.Range(5, 8);

        for (int i = 0; i < waveLong; ++i)
        {
            WaveDailyData data = new WaveDailyData();

            // idEnemies must not be empty, because Random.Range(0, 0) returns 0 and indexing an
            // empty list throws.
            ConfigEnemyRecord config = ConfigManager.configEnemy.GetRecord(idEnemies[UnityEngine.Random.Range(0, idEnemies.Count)]);
            data.enemyId = config.id;
            int enemyAmount = 0;

            // Large non-flying, non-bullet enemies come in groups of 5 to 30; smaller ones in
            // groups of 2 to 10.
            if (!config.isBullet && !config.fly) //Giant
            {
                if (config.size > 3.5f)
                {
                    enemyAmount = UnityEngine.Random.Range(5, 31);
                    if (enemyAmount <= 10)
                    {
                        data.waveTime = UnityEngine.Random.Range(.5f, 1f);
                    }
                    else if (enemyAmount > 10 && enemyAmount <= 15)
                    {
                        data.waveTime = UnityEngine.Random.Range(.5f, .75f);
                    }
                    else
                    {
                        data.waveTime = UnityEngine.Random.Range(.25f, .5f);
                    }
                }
                else //Saturn
                {
                    enemyAmount = UnityEngine.Random.Range(2, 11);
                    if (enemyAmount <= 5)
                    {
                        data.waveTime = UnityEngine.Random.Range(.75f, 1.5f);
                    }
                    else
                    {
                        data.waveTime = UnityEngine.Random.Range(.5f, 1f);
                    }
                }
            }
            else if (config.isBullet && !config.fly) //Space Dog
            {
                // Bullet-shooting ground enemies come 2 to 5 per wave, one every 0.5 to 1 second.
                enemyAmount = UnityEngine.Random.Range(2, 6);
                data.waveTime = UnityEngine.Random.Range(.5f, 1f);
            }
            else if (config.fly) //FLY
            {
                // Flying enemies, whether they shoot bullets or not, come in groups of 3 to 20.
                // The three branches cover every flag combination, so enemyAmount is always set.
                enemyAmount = UnityEngine.Random.Range(3, 21);
                if (enemyAmount <= 6)
                {
                    data.waveTime = UnityEngine.Random.Range(.75f, 1.5f);
                }
                else if (enemyAmount > 6 && enemyAmount <= 13)
                {
                    data.waveTime = UnityEngine.Random.Range(.5f, 1.25f);
                }
                else
                {
                    data.waveTime = UnityEngine.Random.Range(.25f, .75f);
                }
            }
            data.enemyAmount = enemyAmount;

            waves.Add(data);
        }

        return waves;
    }

    /// <summary>
    /// Adds up enemyAmount; for example, waves of 12, 4 and 20 give 36.
    /// </summary>
    private int GetTotalEnemyInMission()
    {
        int total = 0;
        for (int i = 0; i < listWaveData.Count; ++i)
        {
            total += listWaveData[i].enemyAmount;
        }
        return total;
    }

    /// <summary>
    /// For each bullet-shooting enemy type in the waves, registers every bullet prefab under
    /// InGame/Bullet/&lt;name&gt; in the BulletEnemy pool once. ContainsKey skips prefabs that are
    /// already pooled, which happens when several waves share an enemy type.
    /// </summary>
    private void LoadEnemyBulletPrefab()
    {
        for (int i = 0; i < listWaveData.Count; i++)
        {
            ConfigEnemyRecord config = ConfigManager.configEnemy.GetRecord(listWaveData[i].enemyId);
            if (config.isBullet)
            {
                UnityEngine.Object[] loadBullet = Resources.LoadAll("InGame/Bullet/" + config.name, typeof(GameObject));
                for (int j = 0; j < loadBullet.Length; ++j)
                {
                    GameObject bulletEnemy = (GameObject)loadBullet[j];
                    //add pool
                    if (!PoolManager.Pools["BulletEnemy"].prefabPools.ContainsKey(bulletEnemy.name))
                    {
                        PrefabPool newPrefabPool = new PrefabPool(bulletEnemy.transform);
                        // Ten instances are created up front. With limitFIFO, a spawn beyond 20
                        // reuses the oldest instance, and cullDespawned false keeps despawned
                        // instances around.
                        newPrefabPool.preloadAmount = 10;
                        newPrefabPool.limitAmount = 20;
                        newPrefabPool.limitInstances = true;
                        newPrefabPool.limitFIFO = true;
                        newPrefabPool.cullDespawned = false;
                        PoolManager.Pools["BulletEnemy"].CreatePrefabPool(newPrefabPool);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides and forgets every live enemy, hides the player and stops spawning. Only coroutines
    /// started by name can be stopped by name, which is why CreateNewWave starts CreateNewEnemy
    /// with a string.
    /// </summary>
    public void Restart()
    {
        foreach(EnemyControl enemy in SingletonMono<DataMissionManager>.instance.lsEnemy)
        {
            enemy.gameObject.SetActive(false);
        }
        PlayerControl.instance.gameObject.SetActive(false);
        SingletonMono<DataMissionManager>.instance.lsEnemy.Clear();
        StopCoroutine("CreateNewWave");
        StopCoroutine("CreateNewEnemy");
        StopCoroutine("CreateEnemy");
        isStop = true;
    }

    /// <summary>
    /// Runs after the last wave. It waits _time seconds, then waits until DataMissionManager
    /// reports no uncollected item drops, and only then shows a winning result with the in-game
    /// score.
    /// </summary>
    private IEnumerator WinRestart(float _time)
    {
        // Stays on for the whole wait and is switched off again after Restart.
        SingletonMono<GameManager>.instance.ToggleTransparentGO(true);
        yield return new WaitForSeconds(_time);
        yield return new WaitUntil(() => SingletonMono<DataMissionManager>.instance.numberOfItemDrop <= 0);
        ResultDialogParam resultparam = new ResultDialogParam(true, SingletonMono<IngameUi>.instance.scoreInGame);
        DialogManager.Show(DialogIndex.ResultDialog, resultparam);
        Restart();
        SingletonMono<GameManager>.instance.ToggleTransparentGO(false);
    }

    /// <summary>
    /// Example with 5 waves: calls one to five pick indexes 0 to 4, and the sixth call reaches
    /// index 5 and starts WinRestart instead.
    /// </summary>
    private void CreateNewWave()
    {
        indexWave++;
        if (indexWave < listWaveData.Count)
        {
            currentWaveData = listWaveData[indexWave];
            if (CheckEnemiesInWaveEvent != null)
            {
                List<int> enemyIds = new List<int>();
                enemyIds.Add(currentWaveData.enemyId);

                CheckEnemiesInWaveEvent(enemyIds);
            }
            // Set right away, so the counter holds the new wave's size even during the 2-second
            // delay before spawning begins.
            numberOfEnemiesInAWave = currentWaveData.enemyAmount;

            // Stopping first keeps only one spawner running if a wave ends before the previous
            // spawner has finished.
            StopCoroutine("CreateNewEnemy");
            StartCoroutine("CreateNewEnemy");
        }
        else
        {
            StartCoroutine(WinRestart(1.8f));
        }   
    }

    /// <summary>
    /// Waits 2 seconds, then spawns enemyAmount enemies of the wave's type. It pauses while
    /// isFreeze is true and waits waveTime between spawns, including after the last one.
    /// </summary>
    private IEnumerator CreateNewEnemy()
    {
        yield return new WaitForSeconds(2f);
        numberOfEnemiesInAWave = currentWaveData.enemyAmount;

        for (int i = 0; i < currentWaveData.enemyAmount; ++i)
        {
            yield return new WaitUntil(() => isFreeze == false);
            ConfigEnemyRecord configEnemy = ConfigManager.configEnemy.GetRecord(currentWaveData.enemyId);
            GameObject go = Instantiate(Resources.Load("Enemy/" + configEnemy.name, typeof(GameObject))) as GameObject;
            EnemyControl enemy = go.GetComponent<EnemyControl>();
            enemy.Settup(configEnemy);
            SingletonMono<DataMissionManager>.instance.AddEnemy(enemy);
            yield return new WaitForSeconds(currentWaveData.waveTime);
        }
    }

    /// <summary>
    /// Spawns the enemy that replaces a dying one, at the position and sorting order given by the
    /// sub action. It is marked as already inside the game zone, and numberOfEnemiesInAWave is not
    /// changed here.
    /// </summary>
    private void CreateEnemy(EnemyControl enemyControl, SubEnemyAction _subEnemyAction)
    {
        ConfigEnemyRecord configEnemy = ConfigManager.configEnemy.GetRecord(_subEnemyAction.idNewEnemy);
        GameObject go = Instantiate(Resources.Load("Enemy/" + configEnemy.name, typeof(GameObject))) as GameObject;
        EnemyControl enemy = go.GetComponent<EnemyControl>();

        enemy.SettupTransSorting(configEnemy, _subEnemyAction.pos, _subEnemyAction.order);
        
        enemy.UpdateEnemy(enemyControl, _subEnemyAction.order);
        enemy.isEnterGameZone = true;
        SingletonMono<DataMissionManager>.instance.AddEnemy(enemy);
    }
}
