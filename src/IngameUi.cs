/*
 * Drives the in-game HUD. Init is called once to record where the bars start and to reset the
 * score. SignEventWithMission subscribes to whichever mission controller is active, regular or
 * daily, and shows the mission title. After that the controllers and gameplay code call the Update
 * and Show methods to animate the health bar, the progress bar, the animated score counter, and
 * pooled floating texts. scoreInGame is the target total and Score is the value on screen;
 * UpdateGold tweens Score toward scoreInGame.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class IngameUi : SingletonMono<IngameUi>
{
    public Transform groupChangeGunTrans;
    public Transform clipsBulletHold;
    public Transform transGold;
    public Transform groupExplosionTrans;

    [Header("UI Ingame")] public RectTransform rectTap;
    public RectTransform progressBar;
    public RectTransform healthBar;
    /// <summary>
    /// Kill count for the current streak, filled in from outside this file. CheckMultiKill reads it
    /// and always resets it to 0.
    /// </summary>
    public int multiKill = 0;
    public Text missionDescriptionTxt;
    float progressBarStartPos;
    float hpBarStartPos;
    public GameObject pausingButtonGO;
    public GameObject enemyDetailButtonGO;

    public GameObject clickableZoneGO;
    public GameObject dragableZoneGO;

    public Text scoreInGameText;

    [Header("Score Text")]
    float duration = 0.5f;
    private int score;
    /// <summary>
    /// Target total that UpdateGold animates the visible Score toward. Add to this field, not to
    /// Score.
    /// </summary>
    [System.NonSerialized] public int scoreInGame;

    public int Score
    {
        get { return score; }
        // Each assignment also redraws the label with thousands separators (1234 shows as "1,234"
        // in an English culture), so every tween step updates the text.
        set
        {
            score = value;
            scoreInGameText.text = score.ToString("N0");
        }
    }

    Camera cam;
    DG.Tweening.Tween updateHpUiTween;
    List<int> listEnemyNotWatchYet;
    private bool isInit;
    public void Init()
    {
        // The guard makes repeat calls do nothing, so the bar start positions are recorded only
        // once, before any tween has moved the bars.
        if (!isInit)
        {
            isInit = true;
            progressBarStartPos = progressBar.localPosition.x;
            hpBarStartPos = healthBar.localPosition.x;
            scoreInGame = Score = 0;
            cam = Camera.main;

            // The pause button stays hidden until the player's saved progress marks the tutorial
            // as finished.
            if (!SingletonMono<DataController>.instance.PlayerDataInstance.progress.isEndTutorial)
            {
                pausingButtonGO.SetActive(false);
            }
            else
            {
                pausingButtonGO.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Subscribes to only one controller, chosen by GameManager.isDailyMission, so that flag must
    /// already be set when this is called.
    /// </summary>
    public void SignEventWithMission()
    {
        if (!SingletonMono<GameManager>.instance.isDailyMission)
        {
            SingletonMono<ControlMissionManager>.instance.CheckEnemiesInWaveEvent += CheckEnemyInWaveDetailButton;
        }
        else
        {
            SingletonMono<ControlDailyMission>.instance.CheckEnemiesInWaveEvent += CheckEnemyInWaveDetailButton;
        }

        ShowMissionDescription();
    }

    private void ShowMissionDescription()
    {
        missionDescriptionTxt.gameObject.SetActive(true);
        missionDescriptionTxt.color = Color.white;

        if (!SingletonMono<GameManager>.instance.isDailyMission)
        {
            ConfigMissionRecord configMission = ConfigManager.configMission.GetRecord(SingletonMono<GameManager>.instance.idMission);
            missionDescriptionTxt.text = "Episode " + configMission.description;
        }
        else
        {
            missionDescriptionTxt.text = "Daily Mission";
        }

        RectTransform missionRect = missionDescriptionTxt.GetComponent<RectTransform>();
        missionRect.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        // The title pops from 70% to full size in 0.5 s, then fades over 3 s and is deactivated.
        // Its colour is reset to white first so that a title faded out earlier becomes visible
        // again.
        missionRect.DOScale(Vector3.one, 0.5f).OnComplete(() =>
        {
            missionDescriptionTxt.DOFade(0f, 3f).OnComplete(() => missionDescriptionTxt.gameObject.SetActive(false));
        });
    }

    void CheckEnemyInWaveDetailButton(List<int> listEnemiesId)
    {
        // Except returns the distinct wave IDs the player has not yet viewed. For wave [3,3,5]
        // with 5 already watched, the list is [3]. The button shows only while at least one ID is
        // left.
        listEnemyNotWatchYet = listEnemiesId.Except(SingletonMono<DataController>.instance.PlayerDataInstance.progress.enemyWatchID.listEnemyWatchID).ToList();
        if (listEnemyNotWatchYet.Count > 0)
        {
            enemyDetailButtonGO.SetActive(true);
        }
        else
        {
            enemyDetailButtonGO.SetActive(false);
        }
    }

    public void OnTaptoShoot(Vector2 point, bool isFire)
    {
        Vector3 worldPoint = new Vector3();
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTap, point, cam, out worldPoint);
        // A touch whose screen x lies left of the tap area's left offset still passes a world
        // point, but it is forced not to fire.
        if (point.x < rectTap.offsetMin.x)
        {
            isFire = false;
        }
        PlayerControl.instance.OnTaptoShoot(worldPoint, isFire);
    }

    public void DeniedTapShoot(bool isShoot)
    {
        rectTap.gameObject.SetActive(isShoot);
    }


    public void UpdateGold()
    {
        // Tweens the visible Score from its current value to scoreInGame over 0.5 s; the int
        // getter and setter round each step.
        DOTween.To(() => Score, (x) => { Score = x; }, scoreInGame, duration);
    }

    public void UpdateHpUI()
    {
        // The running tween is killed first so that two quick hits do not animate the bar at the
        // same time.
        if (updateHpUiTween != null)
        {
            updateHpUiTween.Kill();
        }
        float value = healthBar.localPosition.x;
        // The bar slides left by 649 units in proportion to missing health. With maxHealth 100 and
        // health 75, the end is start − 649×25/100 = start − 162.25.
        float endValue = hpBarStartPos - 649f * (PlayerControl.instance.maxHealth - PlayerControl.instance.health) / PlayerControl.instance.maxHealth;
        updateHpUiTween = DOTween.To(() => value, (x) =>
        {
            value = x;
        }, endValue, 0.5f).OnUpdate(() => { healthBar.localPosition = new Vector2(value, healthBar.localPosition.y); })
            .SetUpdate(true);
    }

    public void UpdateProgressBar()
    {
        float value = progressBar.localPosition.x;
        float endValue = 0f;
        if (!SingletonMono<GameManager>.instance.isDailyMission)
        {
            // The bar moves 404 units in proportion to enemies spawned. With 10 of 40 spawned, the
            // end is start − 101.
            endValue = progressBarStartPos - 404f * SingletonMono<ControlMissionManager>.instance.numberOfEnemiesSpawned / SingletonMono<ControlMissionManager>.instance.maxNumberOfEnemies;
        }
        else
        {
            endValue = progressBarStartPos - 404f * SingletonMono<ControlDailyMission>.instance.numberOfEnemiesSpawned / SingletonMono<ControlDailyMission>.instance.maxNumberOfEnemies;
        }

        DOTween.To(() => value, (x) =>
        {
            value = x;
        }, endValue, 0.75f).OnUpdate(() => { progressBar.localPosition = new Vector2(value, progressBar.localPosition.y); });
    }

    public void ShowCriticalText(float posX)
    {
        Transform crit = PoolManager.Pools["SpawnTextIngame"].Spawn("Crit");
        crit.GetComponent<Image>().color = Color.white;
        // The height is scaled by Screen.width/1334. On a 1334-wide screen the text rises from y
        // 375 to 475; on a 667-wide screen it rises from 187.5 to 237.5.
        crit.position = new Vector2(posX, 375f * Screen.width / 1334);
        crit.DOScale(new Vector3(1.2f, 1.2f), 0.75f);
        crit.GetComponent<Image>().DOFade(0f, 0.75f);
        // The text scales up, fades and rises over the same 0.75 s, and is returned to the pool
        // when the move completes.
        crit.DOMove(new Vector3(posX, 475f * Screen.width / 1334), 0.75f).SetEase(Ease.OutBack)
            .OnComplete(() => PoolManager.Pools["SpawnTextIngame"].Despawn(crit));
    }

    public void ShowHeadshotText(float posX)
    {
        Transform headshot = PoolManager.Pools["SpawnTextIngame"].Spawn("Headshot");
        headshot.GetComponent<Image>().color = Color.white;
        headshot.position = new Vector2(posX, 375f * Screen.width / 1334);
        headshot.DOScale(new Vector3(1.2f, 1.2f), 0.75f);
        headshot.GetComponent<Image>().DOFade(0f, 0.75f);
        headshot.DOMove(new Vector3(posX, 475f * Screen.width / 1334), 0.75f).SetEase(Ease.OutBack)
            .OnComplete(() => PoolManager.Pools["SpawnTextIngame"].Despawn(headshot));
    }

    public void CheckMultiKill()
    {
        // A streak of at least 2 shows the popup and adds a bonus of 5 per kill; 3 kills add 15 to
        // scoreInGame.
        if (multiKill >= 2)
        {
            float offsetX = GetComponent<RectTransform>().sizeDelta.x;
            float offsetY = GetComponent<RectTransform>().sizeDelta.y;

            SingletonMono<AchievementManager>.instance.AddProgressToAchievement("The Multi Death", 1);
            Transform multi = PoolManager.Pools["SpawnTextIngame"].Spawn("Multikill");
            // The popup starts at the horizontal centre and two-thirds up this RectTransform's
            // size, and floats to its full height. Both axes are scaled by Screen.width/1334.
            multi.position = new Vector2(((offsetX / 2) * Screen.width / 1334), (offsetY * 2 / 3) * Screen.width / 1334);
            multi.GetComponent<Multikill>().number.text = multiKill.ToString();
            multi.GetComponent<Multikill>().number.DOFade(0, 1.5f);
            multi.GetComponent<Multikill>().imageMulti.DOFade(0, 1.5f);
            multi.DOMove(new Vector3(((offsetX / 2) * Screen.width / 1334), (offsetY) *
                                                                            Screen.width / 1334), 1.5f)
                .SetEase(Ease.OutBack).OnComplete(() => multi.gameObject.SetActive(false));
            scoreInGame += 5 * multiKill;
            UpdateGold();
        }
        // This is checked separately from the popup, so a streak of 7 or more in a mission with id
        // 31 or higher also advances "Hunter".
        if (multiKill >= 7 && SingletonMono<GameManager>.instance.idMission >= 31)
        {
            SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Hunter", 1);
        }
        multiKill = 0;
    }

    public void OnPausing()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance
            .listEffectAudio[0]);
        DialogManager.Show(DialogIndex.PausingDialog);
    }

    public void OpenEnemyDetailsDialog()
    {
        // Expects a non-empty list. The button that calls this is shown only while unseen IDs
        // remain, and it is hidden once the last one is removed.
        int enemyID=listEnemyNotWatchYet[Random.Range(0,listEnemyNotWatchYet.Count)];
        ConfigEnemyRecord enemyRecord = ConfigManager.configEnemy.GetRecord(enemyID);
        // The icon is loaded from Resources by the enemy's config name, so the sprite file name
        // has to match that name.
        Sprite enemyIcon = Resources.Load<Sprite>("image/EnemyIcon/"+enemyRecord.name);

        DetailsDialogParam param = new DetailsDialogParam(enemyRecord.name, enemyRecord.description, enemyIcon,enemyDetailButtonGO.transform.position,Color.white);
        DialogManager.Show(DialogIndex.EnemyDetailDialog, param);
        // The enemy is recorded as watched and saved before it is removed locally, so later waves
        // also leave it out.
        SingletonMono<DataController>.instance.PlayerDataInstance.progress.enemyWatchID.listEnemyWatchID.Add(enemyID);
        SingletonMono<DataController>.instance.SaveEnemyWatchID();

        listEnemyNotWatchYet.Remove(enemyID);
        if (listEnemyNotWatchYet.Count <= 0)
        {
            enemyDetailButtonGO.SetActive(false);
        }
    }
}
