/*
 * Builds the episode map. On Start it spawns twenty mission buttons and one daily button from
 * Resources, parks them, then picks the episode from the player's current mission ID.
 * OnChangeEpisode swaps the background and places buttons from the episode and daily config
 * records, parking any button beyond the episode's mission list. NextEpisode and BackEpisode step
 * between episodes 1 to 4 and toggle the arrow objects. Update enables the daily button each frame
 * only when progress and the stored activation time allow it, and Setup reruns on every re-enable
 * after the first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapControl : MonoBehaviour
{
    public Image sourceImage;

    private ConfigEpisodeRecord configEpisode;
    private ConfigDailyRecord configDaily;
    public List<Sprite> lsSpriteMap;
    public List<Sprite> lsSpriteMission;
    public List<Sprite> lsSpriteIDEnemy;
    public Sprite spriteDaily;

    private GameObject goMission;
    private GameObject goDaily;
    public GameObject goNext;
    public GameObject goBack;
    public GameObject goCover;

    private DailyBtnControl controlDaily;
    private List<MissionBtnControl> lsControlButton;

    /// <summary>
    /// Scratch values for the position being applied in OnChangeEpisode.
    /// </summary>
    private int posX;
    private int posY;
    private int numEpisode;
    /// <summary>
    /// Unity calls OnEnable before Start, so this stays false until Start's Setup; that keeps Setup
    /// from running before the buttons exist.
    /// </summary>
    private bool isSetup;

    private RectTransform transDaily;

    /// <summary>
    /// Parsed from the player's timeActive string on each Setup; the daily button stays locked
    /// until DateTime.UtcNow reaches it.
    /// </summary>
    private DateTime nextDailyMission;

    private void Awake()
    {
        lsControlButton = new List<MissionBtnControl>();
        goCover.SetActive(false);
    }

    /// <summary>
    /// The buttons must exist before Setup positions them through OnChangeEpisode.
    /// </summary>
    void Start()
    {
        SpawnMissionButton();
        SpawnDailyButton();
        Setup();
    }

    private void OnEnable()
    {
        if (isSetup)
        {
            Setup();
        }
    }

    /// <summary>
    /// Maps current_missionID to an episode: below 22 is episode 1, 22–41 is 2, 42–61 is 3 and
    /// 62–87 is 4. For example, 45 opens episode 3 with both arrows shown. At 88 or above no branch
    /// matches, and the previous episode and layout stay.
    /// </summary>
    private void Setup()
    {
        if (SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID < 22)
        {
            goNext.SetActive(true);
            goBack.SetActive(false);
            OnChangeEpisode(1, lsSpriteMap[0]);
        }

        if (SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID >= 22 &&
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID < 42)
        {
            goNext.SetActive(true);
            goBack.SetActive(true);
            OnChangeEpisode(2, lsSpriteMap[1]);
        }

        if (SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID >= 42 &&
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID < 62)
        {
            goNext.SetActive(true);
            goBack.SetActive(true);
            OnChangeEpisode(3, lsSpriteMap[2]);
        }

        if (SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID >= 62 &&
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID < 88)
        {
            goNext.SetActive(false);
            goBack.SetActive(true);
            OnChangeEpisode(4, lsSpriteMap[3]);
        }

        nextDailyMission = DateTime.Parse(SingletonMono<DataController>.instance.PlayerDataInstance.info.timeActive);

        isSetup = true;
    }

    private void SpawnDailyButton()
    {
        goDaily = Instantiate(Resources.Load("Map/DailyButton",typeof(GameObject))) as GameObject;
        controlDaily = goDaily.GetComponent<DailyBtnControl>();
        transDaily = goDaily.GetComponent<RectTransform>();
        SpawnButton(transDaily);
    }

    private void SpawnMissionButton()
    {
        // Twenty buttons are pooled once and reused by every episode, so only the first twenty
        // missions of an episode's config get a button.
        for (int i = 0; i < 20; i++)
        {
            goMission = Instantiate(Resources.Load("Map/MissionButton", typeof(GameObject))) as GameObject;
            MissionBtnControl control = goMission.GetComponent<MissionBtnControl>();
            RectTransform trans = goMission.GetComponent<RectTransform>();
            SpawnButton(trans);

            // The last button is drawn 1.2 times larger; it is scaled after SpawnButton because
            // SpawnButton resets the scale to one.
            if (i == 19)
            {
                trans.localScale = new Vector3(1.2f, 1.2f, 1f);
            }

            lsControlButton.Add(control);
        }
    }

    /// <summary>
    /// Centred anchors and pivot make the config posX/posY offsets from the map's centre. (1000,
    /// 1000) is the parking position used for hidden buttons.
    /// </summary>
    private void SpawnButton(RectTransform trans)
    {
        trans.SetParent(transform);
        trans.localScale = new Vector3(1f, 1f, 1f);
        trans.anchorMax = new Vector2(0.5f, 0.5f);
        trans.anchorMin = new Vector2(0.5f, 0.5f);
        trans.pivot = new Vector2(0.5f, 0.5f);
        trans.localPosition = new Vector3(1000, 1000, 0);
    }

    private void OnChangeEpisode(int numEp, Sprite spriteEp)
    {
        configEpisode = ConfigManager.configEpisode.GetRecord(numEp);
        configDaily = ConfigManager.configDaily.GetRecord(numEp);
        sourceImage.sprite = spriteEp;
        numEpisode = numEp;

        // Episodes 5 and up park every button. NextEpisode stops at 4.
        if (numEpisode >= 5)
        {
            for (int i = 0; i < lsControlButton.Count; i++)
            {
                lsControlButton[i].GetComponent<RectTransform>().localPosition = new Vector3(1000, 1000, 0);
            }

            transDaily.localPosition = new Vector3(1000, 1000, 0);
        }
        else
        {
            for (int i = 0; i < lsControlButton.Count; i++)
            {
                // Buttons past the episode's mission count are parked; e.g. with 18 missions,
                // buttons 18 and 19 are parked.
                if (i < configEpisode.GetMissionDataRecords().listMission.Count)
                {
                    lsControlButton[i].currentMission = configEpisode.GetMissionDataRecords().listMission[i].id;
                    posX = configEpisode.GetMissionDataRecords().listMission[i].posX;
                    posY = configEpisode.GetMissionDataRecords().listMission[i].posY;
                    lsControlButton[i].GetComponent<RectTransform>().localPosition = new Vector3(posX,
                        posY, 0);
                    SetSpriteMission(i);
                    // SetupMisson reads the currentMission assigned a few lines above, so that
                    // assignment must come first.
                    lsControlButton[i].SetupMisson();
                }
                else
                {
                    lsControlButton[i].GetComponent<RectTransform>().localPosition = new Vector3(1000, 1000, 0);
                }
            }

            // Every episode from 1 to 4 needs at least one daily entry, because entry 0 is read
            // unconditionally.
            controlDaily.currentMission = configDaily.GetDailyDataRecords().listDaily[0].id;
            posX = configDaily.GetDailyDataRecords().listDaily[0].posX;
            posY = configDaily.GetDailyDataRecords().listDaily[0].posY;
            transDaily.localPosition = new Vector3(
                posX, posY, 0);
            transDaily.GetComponent<Image>().sprite = spriteDaily;
        }
    }

    /// <summary>
    /// Sets the default mission sprite with no label. Missions below current_missionID - 1 whose
    /// idEnemy lies between 1 and the enemy sprite count instead show that enemy sprite and the
    /// 1-based button number; e.g. idEnemy 3 uses lsSpriteIDEnemy[2]. lsSpriteMission needs an
    /// entry for every button index used.
    /// </summary>
    private void SetSpriteMission(int i)
    {
        lsControlButton[i].imgMission.sprite = lsSpriteMission[i];
        lsControlButton[i].txtMission.text = string.Empty;

        if (lsControlButton[i].currentMission < (SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID - 1)
           && configEpisode.GetMissionDataRecords().listMission[i].idEnemy > 0
           && configEpisode.GetMissionDataRecords().listMission[i].idEnemy - 1 < lsSpriteIDEnemy.Count)
        {
            lsControlButton[i].imgMission.sprite = lsSpriteIDEnemy[configEpisode.GetMissionDataRecords().listMission[i].idEnemy - 1];
            lsControlButton[i].txtMission.text = (i + 1).ToString();
        }
    }

    private void Update()
    {
        // The daily button is enabled only when its mission ID is at most current_missionID,
        // current_missionID is at least 6, and UTC now has reached nextDailyMission. The
        // interactable checks avoid reassigning the property every frame.
        if (controlDaily.currentMission <= SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID &&
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID >= 6 &&
             DateTime.UtcNow >= nextDailyMission)
        {
            if (!controlDaily.myButton.interactable)
            {
                controlDaily.myButton.interactable = true;
            }
        }
        else if (controlDaily.myButton.interactable)
        {
            controlDaily.myButton.interactable = false;
        }
    }

    /// <summary>
    /// Steps forward from episode 1, 2 or 3; at episode 4 no case matches and nothing changes. The
    /// arrow states match the ones Setup uses for the target episode.
    /// </summary>
    public void NextEpisode()
    {
        switch (numEpisode)
        {
            case 1:
                OnChangeEpisode(2, lsSpriteMap[1]);
                goNext.SetActive(true);
                goBack.SetActive(true);
                break;

            case 2:
                OnChangeEpisode(3, lsSpriteMap[2]);
                goNext.SetActive(true);
                goBack.SetActive(true);
                break;

            case 3:
                OnChangeEpisode(4, lsSpriteMap[3]);
                goNext.SetActive(false);
                goBack.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Mirrors NextEpisode in the other direction; at episode 1 nothing changes.
    /// </summary>
    public void BackEpisode()
    {
        switch (numEpisode)
        {
            case 2:
                OnChangeEpisode(1, lsSpriteMap[0]);
                goNext.SetActive(true);
                goBack.SetActive(false);
                break;

            case 3:
                OnChangeEpisode(2, lsSpriteMap[1]);
                goNext.SetActive(true);
                goBack.SetActive(true);
                break;

            case 4:
                OnChangeEpisode(3, lsSpriteMap[2]);
                goNext.SetActive(true);
                goBack.SetActive(true);
                break;
        }
    }
}
